/*
 * Makes the login page the Shell's first content and registers the scan page as a navigation route
 * under its type name.
 */
using IsSame.MAUI.Views;

namespace IsSame.MAUI;

public class AppShell : Shell
{
    public AppShell()
    {
        Items.Add(new ShellContent { ContentTemplate = new DataTemplate(typeof(LoginPage)) });

        Routing.RegisterRoute(nameof(BarcodeScanPage), typeof(BarcodeScanPage));
    }
}
