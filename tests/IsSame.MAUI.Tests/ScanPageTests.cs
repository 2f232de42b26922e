/*
 * Drives the barcode scan page. Each test starts the app against a given API address, opens the
 * page for user op2 by its Shell route, and fills the source code, lot number and target code
 * fields. Completing the target field should play a sound and post a scan record. Once the record
 * is stored, the fields should clear and focus should return to the source field. A failed store
 * should raise an alert and keep the fields.
 */
using MauiHost;

namespace IsSame.MAUI.Tests;

[Collection("App")]
public class ScanPageTests(ApiServer api)
{
    private static readonly string[] Fields = ["EntrySourceIngredientCode", "EntrySourceLotNumber", "EntryTargetInredientCode"];

    /// <summary>
    /// Opens the scan page for op2 by its Shell route, against the given web API, and fills its three fields.
    /// </summary>
    private static PhonePlatform OpenFilledScanPage(string url, out StringWriter output)
    {
        var platform = ApiServer.StartApp(url, out output);
        // Run keeps taking posted work until the app is idle, so the navigation has finished
        // before the next line reads the current page.
        platform.Run(() => _ = Shell.Current.GoToAsync("BarcodeScanPage?UserId=op2"));
        var page = platform.CurrentPage;
        platform.Run(() =>
        {
            page.FindByName<Entry>(Fields[0]).Text = "987654321X";
            page.FindByName<Entry>(Fields[1]).Text = "LOT-42";
            page.FindByName<Entry>(Fields[2]).Text = "987654321Y";
        });
        return platform;
    }

    private static void AssertClearedAndFocusedOnTheSourceCode(Page page, string printed)
    {
        Assert.All(Fields, name => Assert.Empty(page.FindByName<Entry>(name).Text));
        Assert.Contains("focus: EntrySourceIngredientCode", printed);
    }

    [Fact]
    public void CompletedOnTheTarget_PlaysTheSound_StoresTheRecordAndClearsTheFields()
    {
        var platform = OpenFilledScanPage(api.Url, out var output);
        var page = platform.CurrentPage;
        // Output printed while opening and filling the page is cut off here, so only this step's
        // text can satisfy the checks.
        var before = output.ToString().Length;

        platform.Run(() => page.FindByName<Entry>(Fields[2]).SendCompleted());

        var printed = output.ToString()[before..];
        // The first nine characters match, 987654321 on both sides, so the pass sound is expected.
        Assert.StartsWith("MediaElement: playing PASS3.mp3 (", printed);
        Assert.Contains("{\"UserId\":\"op2\",\"IngredientCode\":\"987654321X\",\"LotNumber\":\"LOT-42\",\"IngredientCodeTarget\":\"987654321Y\"", File.ReadAllText(api.ScanFile));
        AssertClearedAndFocusedOnTheSourceCode(page, printed);
    }

    [Fact]
    public void CompletedOnTheTarget_WhenTheRecordIsNotStored_AlertsAndKeepsTheFields()
    {
        // Nothing listens on port 1 of loopback, so the record cannot be stored.
        var platform = OpenFilledScanPage("http://127.0.0.1:1/", out var output);
        var page = platform.CurrentPage;

        platform.Run(() => page.FindByName<Entry>(Fields[2]).SendCompleted());

        Assert.Contains("ALERT: Save Failed: ", output.ToString());
        Assert.Equal("987654321Y", page.FindByName<Entry>(Fields[2]).Text);
    }

    [Fact]
    public void Initialize_ClearsTheFieldsAndFocusesTheSourceCode()
    {
        var platform = OpenFilledScanPage(api.Url, out var output);
        var page = platform.CurrentPage;
        var before = output.ToString().Length;

        platform.Run(() => page.FindByName<Button>("BtnEntryInitialize").SendClicked());

        AssertClearedAndFocusedOnTheSourceCode(page, output.ToString()[before..]);
    }
}
