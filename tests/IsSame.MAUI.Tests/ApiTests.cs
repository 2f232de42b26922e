/*
 * Runs the app and the scan history client against the API server that the App collection shares.
 * Each login test types a user ID and password into the login page and clicks its button. It then
 * checks the page Shell opened, or the alert printed to the captured console output. The history
 * test posts one record and finds it in the server's scan file.
 */
using IsSame.MAUI.Models;
using IsSame.MAUI.Services;
using IsSame.MAUI.Views;

namespace IsSame.MAUI.Tests;

[Collection("App")]
public class ApiTests(ApiServer api)
{
    [Fact]
    public void Login_WithTheRightPassword_OpensTheScanPageForThatUser()
    {
        var platform = ApiServer.StartApp(api.Url, out _);

        ApiServer.LogIn(platform, "op1", "1234");

        Assert.Equal("op1", Assert.IsType<BarcodeScanPage>(platform.CurrentPage).UserId);
    }

    [Fact]
    public void Login_WithAWrongPassword_AlertsAndStaysOnLoginPage()
    {
        var platform = ApiServer.StartApp(api.Url, out var output);

        ApiServer.LogIn(platform, "op1", "wrong");

        Assert.Contains("ALERT: Login Failed: ", output.ToString());
        Assert.IsType<LoginPage>(platform.CurrentPage);
    }

    [Fact]
    public async Task AddScanHistory_StoresTheRecord_AndReturnsFalseWhenNothingAnswers()
    {
        var scan = new ScanData { UserId = "op2", IngredientCode = "C-1", LotNumber = "L-7", IngredientCodeTarget = "C-1", ScanDate = DateTime.Now };
        Environment.SetEnvironmentVariable("ISSAME_API_URL", api.Url);
        Assert.True(await new ScanHistoryClientService().AddScanHistory(scan));
        Assert.Contains("\"UserId\":\"op2\",\"IngredientCode\":\"C-1\",\"LotNumber\":\"L-7\",\"IngredientCodeTarget\":\"C-1\"", File.ReadAllText(api.ScanFile));

        // Nothing listens on port 1 of loopback, so the post cannot succeed and the client is
        // expected to report false. The address is set before each client is built.
        Environment.SetEnvironmentVariable("ISSAME_API_URL", "http://127.0.0.1:1/");
        Assert.False(await new ScanHistoryClientService().AddScanHistory(scan));
    }
}
