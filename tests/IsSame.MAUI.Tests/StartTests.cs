using IsSame.MAUI.Views;
using MauiHost;

namespace IsSame.MAUI.Tests;

[Collection("App")]
public class StartTests
{
    [Fact]
    public void Start_ShowsLoginPage_AndALoginWithNoServerAlertsAndStays()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        var platform = new PhonePlatform();
        var page = Assert.IsType<LoginPage>(platform.CurrentPage);

        platform.Run(() =>
        {
            page.FindByName<Entry>("EntryUserId").Text = "op1";
            page.FindByName<Entry>("EntryPassword").Text = "secret";
            page.FindByName<Button>("BtnLogin").SendClicked();
        });

        Assert.Contains("ALERT: Login Failed: Invalid user ID or password. Please try again.", output.ToString());
        Assert.Same(page, platform.CurrentPage);
    }
}
