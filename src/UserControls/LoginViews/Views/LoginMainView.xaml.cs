/*
 * Login dialog bound to a LoginMainViewViewModel. On load it places itself by the mouse and fills
 * the fields from any saved credentials. Password edits reach the view model as a SecureString.
 * The view model's Close event sets DialogResult and closes the window, while a user close asks
 * the view model's CanClose first.
 */
using System.ComponentModel;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using Tallenex.AppInfo;
using Tallenex.Bimaxon.Models.DTO;
using Tallenex.Bimaxon.UI.Properties;
using Tallenex.Bimaxon.UI.UserControls.LoginViews.ViewModels;
using Tallenex.CommonInterfaces.BaseClasses;
using Tallenex.CommonInterfaces.UI;
using Tallenex.Utilities;

namespace Tallenex.Bimaxon.UI.UserControls.LoginViews.Views
{
	/// <summary>
	/// Interaction logic for LoginMainView.xaml
	/// </summary>
	public partial class LoginMainView
	{
		public LoginMainView(LoginMainViewViewModel viewModel)
		{
			InitializeComponent();

			if (ApplicationInfo.VendorInfoManager.SelectedTheme == "ZALTEZA")
			{
				Icon = Properties.Resources.InfiniBIM_32x32.BitmapToImageSource();
			}

			Title = "Classification System Login";
			DataContext = viewModel;
			
			Loaded += OnLoaded; //because this.IsVisible does not display the view in full size
			Closing += ViewClosing;
			viewModel.Close += CloseView;

		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			this.SetFormLocationByMouse();
			Creds creds = Creds.GetCreds();
			if (creds != null)
			{
				EmailBox.Text = creds.Eml;
				// Setting Password raises PasswordChanged, so the view model also receives the
				// saved password.
				PasswordBox.Password = creds.Ky;
				RememberMeCheckBox.IsChecked = true;
			}
		}

		private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			try
			{
				if (DataContext != null)
				{
					// A PasswordBox password cannot be data-bound, so the property is set through
					// late binding, and any failure is swallowed.
					dynamic viewModel = DataContext;
					viewModel.Password = ((PasswordBox)sender).SecurePassword;
				}
			}
			catch
			{
				// never mind
			}
		}

		private void CloseView(bool dialogResult)
		{
			var viewModel = DataContext as ViewModelBaseWithUIValidation;
			if (viewModel != null) viewModel.Close -= CloseView;
			// Detached before Close so ViewClosing does not run CanClose and CloseView again.
			this.Closing -= ViewClosing;
			this.DialogResult = dialogResult;
			this.Close();
		}

		private void ViewClosing(object sender, CancelEventArgs e)
		{
			var viewModel = DataContext as ViewModelBaseWithUIValidation;
			if (viewModel == null) return;

			// With CanClose false the window stays open.
			if (!viewModel.CanClose(null))
			{
				e.Cancel = true;
				return;
			}
			viewModel.Close -= CloseView;
			viewModel.CloseView(true);
		}
	}
}
