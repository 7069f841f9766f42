/*
 * Configuration selection view whose code-behind only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Tallenex.Bimaxon.UI.UserControls
{
	/// <summary>
	/// Interaction logic for SelectConfigurationView.xaml
	/// </summary>
	public partial class SelectConfigurationView : UserControl
	{
		public SelectConfigurationView()
		{
			InitializeComponent();
            
        }
    }
}
