/*
 * View model of the login dialog. LoginCommand passes the email and password to the Api and shows
 * the Api's message when it refuses. On success it saves or deletes the remembered credentials
 * according to RememberMe, then closes the view with true.
 */
using System.Net;
using System.Security;
using System.Windows.Input;
using Ac.CommonInterfaces.BaseClasses;
using Tallenex.Bimaxon.Models.DTO;
using Tallenex.CommonInterfaces.BaseClasses;
using Tallenex.InfiniBim.ClassifierAPI;
using Tallenex.InfiniBim.ClassifierAPI.Exceptions;

namespace Tallenex.Bimaxon.UI.UserControls.LoginViews.ViewModels
{
	public class LoginMainViewViewModel : ViewModelBaseWithUIValidation
	{
		private readonly Api _api;
		private string _email;
		private bool _rememberMe;
		private string _errorMessage;

		public LoginMainViewViewModel(Api api)
		{
			_api = api;
			// With no predicate, the command can always execute.
			LoginCommand = new RelayCommandWithRS(ExecuteLoginCommand, null);
		}

		public string Email
		{
			get => _email;
			set => SetProperty(ref _email, value);
		}

		/// <summary>
		/// Set by the view's PasswordChanged.
		/// </summary>
		public SecureString Password { get; set; }

		public bool RememberMe
		{
			get => _rememberMe;
			set => SetProperty(ref _rememberMe, value);
		}

		public string ErrorMessage
		{
			get => _errorMessage;
			set => SetProperty(ref _errorMessage, value);
		}

		public ICommand LoginCommand { get; }

		private void ExecuteLoginCommand(object obj)
		{
			try
			{
				// Only ApiException is caught; other exceptions from Login reach the caller.
				_api.Login(Email, Password);
			}
			catch (ApiException e)
			{
				ErrorMessage = e.Message;
				return;
			}
			// Unchecking RememberMe also deletes credentials saved by an earlier login.
			if (RememberMe)
				Creds.Save(Email, new NetworkCredential(string.Empty, Password).Password);
			else
				Creds.Delete();
			CloseView(true);
		}
	}
}
