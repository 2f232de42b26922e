using IsSameApi;
using Microsoft.AspNetCore.Builder;
using MauiHost;

namespace IsSame.MAUI.Tests;

/// <summary>
/// The app is process-wide state, so every test that starts it runs in this one collection, beside
/// one API stand-in on a loopback port.
/// </summary>
[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<ApiServer>
{
}

public sealed class ApiServer : IDisposable
{
    private readonly WebApplication app;

    public string ScanFile { get; } = Path.GetTempFileName();

    public string Url { get; }

    public ApiServer()
    {
        app = Api.Create(["--urls", "http://127.0.0.1:0", "--ScanFile", ScanFile, "--Logging:LogLevel:Default", "Warning"]);
        app.StartAsync().GetAwaiter().GetResult();
        Url = app.Urls.Single() + "/";
    }

    /// <summary>
    /// Starts the app against the given address, its console output caught in the returned writer.
    /// </summary>
    public static PhonePlatform StartApp(string url, out StringWriter output)
    {
        Environment.SetEnvironmentVariable("ISSAME_API_URL", url);
        output = new StringWriter();
        Console.SetOut(output);
        return new PhonePlatform();
    }

    public static void LogIn(PhonePlatform platform, string userId, string password)
    {
        var page = platform.CurrentPage;
        platform.Run(() =>
        {
            page.FindByName<Entry>("EntryUserId").Text = userId;
            page.FindByName<Entry>("EntryPassword").Text = password;
            page.FindByName<Button>("BtnLogin").SendClicked();
        });
    }

    public void Dispose()
    {
        app.StopAsync().GetAwaiter().GetResult();
        File.Delete(ScanFile);
    }
}
