/*
 * Builds the MAUI app with App as its application, registers the Community Toolkit media element,
 * and adds the font file fa-solid-900.ttf under the alias FontAwesome.
 */
using CommunityToolkit.Maui;

namespace IsSame.MAUI;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkitMediaElement()
            .ConfigureFonts(fonts =>
            {
                fonts.AddFont("fa-solid-900.ttf", "FontAwesome");
            });

        return builder.Build();
    }
}
