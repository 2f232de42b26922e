/*
 * Code-behind for the login page; it only loads the page's XAML layout.
 */
namespace IsSame.MAUI.Views;

public partial class LoginPage : ContentPage
{
    public LoginPage()
    {
        InitializeComponent();
    }
}
