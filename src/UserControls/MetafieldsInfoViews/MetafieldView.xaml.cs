using System.Windows.Controls;

namespace Tallenex.Bimaxon.UI.UserControls.MetafieldsInfoViews
{
	/// <summary>
	/// Interaction logic for MetafieldView.xaml
	/// </summary>
	public partial class MetafieldView : UserControl
	{
		/// <summary>
		/// Only loads XAML; sets no checkbox or list state.
		/// </summary>
		public MetafieldView()
		{
			InitializeComponent();
		}
	}
}
