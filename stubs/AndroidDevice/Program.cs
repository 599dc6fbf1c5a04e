// The Android device, the program's start here. It installs the app whose manifest lies beside it,
// launches its launcher activity on the UI thread, and prints the screen as text after each typed
// command: `tap N`, `menu N`, `toggle N`, `back`, `show`, `quit` (end of input quits too).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.OS;
using DailyAppsCo.Xamarin.Ads;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AndroidDevice
{
    public static class Program
    {
        public static void Main() => Run(Console.In);

        /// <summary>
        /// Runs the app until the input ends or says quit.
        /// </summary>
        public static void Run(TextReader input)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root;
            AppInfo.PackageName = manifest.Attribute("package").Value;
            AppInfo.VersionString = manifest.Attribute(android + "versionName").Value;
            AppInfo.Name = manifest.Element("application").Attribute(android + "label").Value;

            var looper = new Looper();
            // Android picks the launcher from the installed manifest's intent filter. Here it is
            // the first type, in the loaded assemblies that reference Android, whose Activity
            // attribute sets MainLauncher, so with two such activities the one found first would
            // launch.
            var launcher = FindLauncher();
            looper.Post(() => ((Activity)Activator.CreateInstance(launcher)).PerformLaunch());
            // The launch is queued first, so the first command runs once it is done.
            for (var command = "show"; command != null && command.Trim() != "quit"; command = input.ReadLine())
            {
                looper.Post(() => Execute(command.Trim().Split(' ')));
                looper.WaitIdle(() => TextToSpeech.Speaking > 0);
                looper.Post(Print);
                looper.WaitIdle(() => TextToSpeech.Speaking > 0);
            }
            looper.Quit();
        }

        /// <summary>
        /// The activity that the app's assembly marks as its launcher, as the build puts it into the
        /// manifest.
        /// </summary>
        private static Type FindLauncher()
            => Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Select(Assembly.LoadFrom)
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Android"))
                .SelectMany(a => a.GetTypes())
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        private static Page CurrentPage => ((NavigationPage)Application.Current.MainPage).CurrentPage;

        private static void Execute(string[] command)
        {
            var n = command.Length > 1 && int.TryParse(command[1], out var number) ? number - 1 : -1;
            switch (command[0])
            {
                case "show":
                    break;
                case "tap":
                    var list = Visible(CurrentPage).OfType<ListView>().First();
                    list.NotifyRowTapped(n, ((ITemplatedItemsView<Cell>)list).TemplatedItems[n]);
                    break;
                case "menu":
                    ((IMenuItemController)CurrentPage.ToolbarItems[n]).Activate();
                    break;
                case "toggle":
                    var toggled = Visible(CurrentPage).OfType<Switch>().ElementAt(n);
                    toggled.IsToggled = !toggled.IsToggled;
                    break;
                case "back":
                    Application.Current.MainPage.SendBackButtonPressed();
                    break;
                default:
                    Console.WriteLine("commands: tap N, menu N, toggle N, back, show, quit");
                    break;
            }
        }

        private static void Print()
        {
            var page = CurrentPage;
            var lines = new List<string> { $"== {page.Title} ==" };
            if (page.ToolbarItems.Count > 0)
                lines.Add("menu: " + string.Join(" | ", page.ToolbarItems.Select((item, i) => $"{i + 1} {item.Text}")));
            var switches = 0;
            foreach (var element in Visible(page))
            {
                switch (element)
                {
                    case Label label when !string.IsNullOrWhiteSpace(label.Text):
                        lines.Add("label: " + label.Text);
                        break;
                    case Image image when image.Source != null:
                        lines.Add("image: " + ((image.Source as FileImageSource)?.File ?? (image.Source as UriImageSource)?.Uri.ToString()));
                        break;
                    case WebView web:
                        lines.Add("web: " + (web.Source as UrlWebViewSource)?.Url);
                        break;
                    case Switch toggle:
                        lines.Add($"switch {++switches}: " + (toggle.IsToggled ? "on" : "off"));
                        break;
                    case ListView list:
                        var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                        for (var i = 0; i < cells.Count; i++)
                            lines.Add($"row {i + 1}: " + string.Join(" | ", Visible(((ViewCell)cells[i]).View)
                                .OfType<Label>().Where(l => !string.IsNullOrWhiteSpace(l.Text)).Select(l => l.Text)));
                        break;
                    case XPlatformAdView ad:
                        lines.Add("ad: " + ad.AdUnitId);
                        break;
                    case ActivityIndicator busy when busy.IsRunning:
                        lines.Add("busy");
                        break;
                }
            }
            Console.WriteLine(string.Join(System.Environment.NewLine, lines));
        }

        /// <summary>
        /// The element and its visible descendants in order; a list's rows are its own.
        /// </summary>
        private static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement view && !view.IsVisible)
                yield break;
            yield return element;
            if (element is ListView)
                yield break;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }
    }
}
