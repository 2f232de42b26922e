/*
 * Checks that a fresh start shows the login page. With no server on the API address, logging in
 * should raise the login alert and leave that same page instance shown.
 */
using IsSame.MAUI.Views;

namespace IsSame.MAUI.Tests;

[Collection("App")]
public class StartTests
{
    [Fact]
    public void Start_ShowsLoginPage_AndALoginWithNoServerAlertsAndStays()
    {
        var platform = ApiServer.StartApp("http://127.0.0.1:1/", out var output);
        var page = Assert.IsType<LoginPage>(platform.CurrentPage);

        ApiServer.LogIn(platform, "op1", "1234");

        Assert.Contains("ALERT: Login Failed: Invalid user ID or password. Please try again.", output.ToString());
        Assert.Same(page, platform.CurrentPage);
    }
}
