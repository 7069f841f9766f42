/*
 * Entry view whose hyperlinks open their target through the shell; errors from launching are
 * swallowed.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Tallenex.Bimaxon.UI.UserControls.MetafieldsInfoViews
{
	/// <summary>
	/// Interaction logic for MetafieldEntryView.xaml
	/// </summary>
	public partial class MetafieldEntryView : UserControl
	{
		public MetafieldEntryView()
		{
			InitializeComponent();
		}
		private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			try
			{
				// UseShellExecute lets the system open the URI with its default handler.
				Process.Start(new ProcessStartInfo(e.Uri.OriginalString) { UseShellExecute = true });
				e.Handled = true;
			}
			catch
			{
			}
		}
	}
}
