using System.Windows.Controls;

namespace Tallenex.Bimaxon.UI.UserControls
{
	/// <summary>
	/// Interaction logic for AutoFillAndCopyEntryView.xaml
	/// </summary>
	public partial class AutoFillAndCopyEntryView : UserControl
	{
		/// <summary>
		/// Only loads the XAML; this class never fills either combo box.
		/// </summary>
		public AutoFillAndCopyEntryView()
		{
			InitializeComponent();
		}


	}
}
