// Stand-in for the phone platform: runs the app on one UI thread with no screen, and prints what a screen would show.
using System.Collections.Concurrent;
using IsSame.MAUI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;

namespace MauiHost;

public class PhonePlatform : SynchronizationContext, IDispatcherProvider, IDispatcher, IFontNamedSizeService
{
    private readonly BlockingCollection<Action> queue = new();
    private int operations;
    private Page? shown;
    private readonly MauiContext context;

    public Page CurrentPage => Shell.Current.CurrentPage;

    /// <summary>
    /// Starts the app with the platform's services and shows its first page.
    /// </summary>
    public PhonePlatform()
    {
        DispatcherProvider.SetCurrent(this);
        DependencyService.RegisterSingleton<IFontNamedSizeService>(this);
        var services = new ServiceCollection()
            .AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert", (_, _) => Alert)
            .BuildServiceProvider();
        context = new MauiContext(services);
        var app = MauiProgram.CreateMauiApp().Services.GetRequiredService<IApplication>();
        Run(() =>
        {
            var window = app.CreateWindow(new ActivationState(context));
            window.Handler = new PlainWindowHandler(context);
            Shell.Current.Handler = new PlainViewHandler(context);
            Shell.Current.Navigated += (_, _) => ShowIfChanged();
            ((IShellContentController)Shell.Current.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            ShowIfChanged();
        });
    }

    /// <summary>
    /// Runs the action on the UI thread, then everything it started, until the app is idle.
    /// </summary>
    public void Run(Action action)
    {
        var previous = Current;
        SetSynchronizationContext(this);
        try
        {
            action();
            while (operations > 0 || queue.Count > 0)
                queue.Take()();
        }
        finally
        {
            SetSynchronizationContext(previous);
        }
    }

    public void Show()
    {
        var page = CurrentPage;
        Console.WriteLine($"page: {page.Title}");
        foreach (var element in page.GetVisualTreeDescendants().OfType<VisualElement>().Where(e => e.StyleId != null))
        {
            if (element is Entry entry)
                Console.WriteLine($"  entry {entry.StyleId}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}");
            else if (element is Button button)
                Console.WriteLine($"  button {button.StyleId}: {button.Text}");
        }
    }

    private void ShowIfChanged()
    {
        var page = CurrentPage;
        if (page == shown)
            return;
        shown = page;
        page.Handler ??= new PlainViewHandler(context);
        foreach (var entry in page.GetVisualTreeDescendants().OfType<Entry>().Where(e => e.StyleId != null))
            entry.FocusChangeRequested += (_, _) => Console.WriteLine($"focus: {entry.StyleId}");
        Show();
    }

    private static Task<bool> Alert(Page page, AlertArguments alert)
    {
        Console.WriteLine($"ALERT: {alert.Title}: {alert.Message}");
        // Answers as though the accept button were pressed whenever one is given, without waiting
        // for a user the way an alert on a phone does.
        return Task.FromResult(alert.Accept != null);
    }

    public override void Post(SendOrPostCallback callback, object? state) => queue.Add(() => callback(state));

    public override void OperationStarted() => Interlocked.Increment(ref operations);

    public override void OperationCompleted()
    {
        Interlocked.Decrement(ref operations);
        queue.Add(() => { });
    }

    IDispatcher? IDispatcherProvider.GetForCurrentThread() => this;

    bool IDispatcher.IsDispatchRequired => false;

    /// <summary>
    /// Runs the action at once on the calling thread, whereas a phone's dispatcher posts it to the
    /// UI thread's queue to run later.
    /// </summary>
    bool IDispatcher.Dispatch(Action action)
    {
        action();
        return true;
    }

    /// <summary>
    /// Delayed dispatch and timers throw here, whereas the platform's dispatcher schedules the
    /// action or returns a working timer.
    /// </summary>
    bool IDispatcher.DispatchDelayed(TimeSpan delay, Action action) => throw new NotImplementedException();

    IDispatcherTimer IDispatcher.CreateTimer() => throw new NotImplementedException();

    double IFontNamedSizeService.GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 12,
        NamedSize.Medium => 16,
        NamedSize.Large => 20,
        _ => 14,
    };

    private class PlainWindowHandler : ElementHandler<IWindow, object>, IWindowHandler
    {
        public PlainWindowHandler(IMauiContext context) : base(new PropertyMapper<IWindow>()) => SetMauiContext(context);

        protected override object CreatePlatformElement() => new();
    }

    private class PlainViewHandler : ViewHandler<IView, object>
    {
        public PlainViewHandler(IMauiContext context) : base(new PropertyMapper<IView>()) => SetMauiContext(context);

        protected override object CreatePlatformView() => new();
    }
}
