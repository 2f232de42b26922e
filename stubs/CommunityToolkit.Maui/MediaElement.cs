// Stand-in for CommunityToolkit.Maui.MediaElement's MediaElement: it plays no audio, it only checks that the sound is bundled.
using Microsoft.Maui.Controls;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui.Views
{
    public class MediaSource
    {
        public string Name { get; }

        private MediaSource(string name) => Name = name;

        public static MediaSource FromResource(string name) => new MediaSource(name);
    }

    public class MediaElement : View
    {
        public MediaSource? Source { get; set; }

        /// <summary>
        /// Looks the sound up among the app's embedded resources by its exact name and writes one line.
        /// </summary>
        public void Play()
        {
            var name = Source?.Name;
            using var sound = name == null ? null : Application.Current?.GetType().Assembly.GetManifestResourceStream(name);
            Console.WriteLine(sound == null ? $"MediaElement: {name} is not bundled" : $"MediaElement: playing {name} ({sound.Length} bytes)");
        }
    }
}
