// Stand-in for the phone platform: a console that shows the app's pages and hands typed input to its controls.
using MauiHost;

var platform = new PhonePlatform();
string? line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    var words = line.Trim().Split(' ', 3);
    platform.Run(() =>
    {
        var page = platform.CurrentPage;
        var name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "show":
                platform.Show();
                break;
            case "type" when page.FindByName<Entry>(name) is Entry entry:
                // Sets the whole text at once with a single text change, unlike typing on a phone
                // keyboard, which changes it one character at a time.
                entry.Text = words.Length > 2 ? words[2] : "";
                break;
            case "enter" when page.FindByName<Entry>(name) is Entry entry:
                entry.SendCompleted();
                break;
            case "click" when page.FindByName<Button>(name) is Button button:
                button.SendClicked();
                break;
            case "type" or "enter" or "click":
                Console.WriteLine($"no such control: {name}");
                break;
            default:
                Console.WriteLine($"unknown command: {words[0]} (show, type NAME TEXT, enter NAME, click NAME, quit)");
                break;
        }
    });
}
