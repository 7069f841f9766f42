using System;
using System.Windows.Controls;

namespace Tallenex.Bimaxon.UI.UserControls
{
	/// <summary>
	/// Interaction logic for AutofillAndCopyView.xaml
	/// </summary>
	public partial class AutofillAndCopyView : UserControl
	{
		public AutofillAndCopyView()
		{
			// Load failures are swallowed, so the view may show partially built or empty.
			try
			{
				InitializeComponent();
			}
			catch (Exception)
			{
				// do not throw exception to prevent the application from crashing
			}

		}
	}
}
