/*
 * Backs the login page: binds the user ID and password, posts them through the access-user
 * service, then either navigates to the barcode scan page with the user ID in the query string or
 * shows a failure alert.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using IsSame.MAUI.Models;
using IsSame.MAUI.Services;

namespace IsSame.MAUI.ViewModels
{
    public partial class LoginViewModel : ObservableObject
    {
        private readonly AccessUserClientService _accessUserClientService;

        private string? _userId;
        private string? _password;

        public string? UserId
        {
            get => _userId;
            set => SetProperty(ref _userId, value);
        }

        public string? Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public LoginViewModel()
        {
            _accessUserClientService = new AccessUserClientService();
        }

        /// <summary>
        /// The toolkit generates a LoginCommand property that runs this method, for the view to
        /// bind.
        /// </summary>
        [RelayCommand]
        private async Task LoginAsync()
        {
            var loginUser = new LoginData
            {
                UserId = _userId,
                Password = _password
            };

            var loggedInUser = await _accessUserClientService.LoginAsync(loginUser);
            if (loggedInUser != null)
            {
                // Passes the user ID as entered on the page, not the one returned by the server.
                await Shell.Current.GoToAsync($"BarcodeScanPage?UserId={UserId}");
            }
            else
            {
                // Throws if there is no main page, since the alert needs a page to show on.
                var mainPage = Application.Current?.MainPage ?? throw new InvalidOperationException("MainPage is not set.");
                await mainPage.DisplayAlert("Login Failed", "Invalid user ID or password. Please try again.", "OK");
            }
        }
    }
}
