/*
 * xUnit tests of the login view model with the Api here, which accepts any email containing '@'
 * with a non-empty password. The constructor runs for every test and points Creds at a file in a
 * new random temp folder, so no test touches the real credentials or another test's file.
 */
using System.IO;
using System.Net;
using Tallenex.Bimaxon.Models.DTO;
using Tallenex.Bimaxon.UI.UserControls.LoginViews.ViewModels;
using Tallenex.InfiniBim.ClassifierAPI;
using Xunit;

namespace Tallenex.Bimaxon.UI.Tests
{
	public class LoginMainViewViewModelTests
	{
		public LoginMainViewViewModelTests()
		{
			Creds.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "creds.json");
		}

		[Fact]
		public void LoginWithRememberMeClosesAndSavesCredentials()
		{
			var viewModel = new LoginMainViewViewModel(new Api())
			{
				Email = "user@example.com",
				Password = new NetworkCredential(string.Empty, "secret").SecurePassword,
				RememberMe = true
			};
			bool? closed = null;
			viewModel.Close += result => closed = result;

			viewModel.LoginCommand.Execute(null);

			Assert.True(closed);
			var creds = Creds.GetCreds();
			Assert.Equal("user@example.com", creds.Eml);
			Assert.Equal("secret", creds.Ky);
		}

		[Fact]
		public void LoginWithoutRememberMeClosesAndLeavesNoCredentials()
		{
			var viewModel = new LoginMainViewViewModel(new Api())
			{
				Email = "user@example.com",
				Password = new NetworkCredential(string.Empty, "secret").SecurePassword
			};
			var closes = 0;
			viewModel.Close += result => closes++;

			viewModel.LoginCommand.Execute(null);
			// Credentials saved between the two logins must be deleted by the second one, as
			// RememberMe is false.
			Creds.Save("user@example.com", "secret");
			viewModel.LoginCommand.Execute(null);

			Assert.Equal(2, closes);
			Assert.Null(Creds.GetCreds());
		}

		[Fact]
		public void RefusedLoginShowsMessageAndStaysOpen()
		{
			// No password is set, so the Api refuses with a message and the view must not close.
			var viewModel = new LoginMainViewViewModel(new Api()) { Email = "user@example.com" };
			var closed = false;
			viewModel.Close += result => closed = true;

			viewModel.LoginCommand.Execute(null);

			Assert.False(closed);
			Assert.False(string.IsNullOrEmpty(viewModel.ErrorMessage));
		}
	}
}
