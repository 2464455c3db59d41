// Stand-in for the phone (Android's part): installs the app package (002's folder), starts the launcher activity the
// manifest names on the main loop, shows the screen as text and turns touches into taps, Back and the menu.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps.Android;
using Xamarin.Forms.Platform.Android;
using Switch = Xamarin.Forms.Switch;

namespace AndroidHost
{
    public sealed class PhoneHost
    {
        static readonly object Sync = new object();
        static bool _installed;
        static readonly List<string> Events = new List<string>();

        /// <summary>One thing the screen shows: its text and what a tap on it does (null: nothing).</summary>
        sealed class Item
        {
            public string Text;
            public Action Tap;
            public bool Hidden; // a second name for an item, so "tap <text>" finds it by its bare text
        }

        /// <summary>Installs the app (once per process) and starts its launcher activity; returns when the phone is idle.</summary>
        public void Start()
        {
            Install();
            var manifest = ActivityThread.Manifest;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var launcher = manifest.Descendants("activity").First(a => a.Descendants("action")
                .Any(x => (string)x.Attribute(android + "name") == "android.intent.action.MAIN"));
            var name = (string)launcher.Attribute(android + "name");
            var assembly = Assembly.Load("IxdatecVivaDroid");
            var type = assembly.GetTypes().First(t =>
                (Attribute.GetCustomAttribute(t, typeof(ActivityAttribute)) as ActivityAttribute)?.Name == name);
            ActivityThread.StartActivity(type);
            WaitIdle();
        }

        void Install()
        {
            lock (Sync)
            {
                if (_installed)
                    return;
                _installed = true;
                ActivityThread.PackageDirectory = FindPackage();
                Looper.MainLooper.Crashed += ex =>
                {
                    Console.Error.WriteLine("[crash] " + ex);
                    AddEvent($"[crash] {ex.GetType().Name}: {ex.Message}");
                };
                Looper.MainLooper.Start();
                DiagnosticListener.AllListeners.Subscribe(new HttpWatcher());
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
                {
                    var buttons = string.Join(" ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => $"[{b}]"));
                    AddEvent($"[alert] {alert.Title}: {alert.Message} {buttons}".TrimEnd());
                    AddEvent($"[alert answered] {alert.Cancel ?? alert.Accept}");
                    // Alerts are answered at once with no tap: Cancel when the alert has one, so
                    // the result is false, otherwise Accept and true. On a phone the alert stays
                    // up until the user picks a button.
                    alert.SetResult(alert.Cancel == null);
                });
            }
        }

        static string FindPackage()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    var candidate = Path.Combine(dir.FullName, "IxdatecVivaDroid");
                    if (File.Exists(Path.Combine(candidate, "Properties", "AndroidManifest.xml")))
                        return candidate;
                }
            }
            throw new DirectoryNotFoundException("IxdatecVivaDroid/Properties/AndroidManifest.xml not found above " + AppContext.BaseDirectory);
        }

        static void AddEvent(string line)
        {
            lock (Events)
                Events.Add(line);
        }

        /// <summary>
        /// Waits until the main loop has nothing left to do and the screen shows no busy
        /// indicator, as a user waits for the spinner to stop (30 seconds at most).
        /// </summary>
        public void WaitIdle()
        {
            var start = System.Environment.TickCount64;
            do
                Looper.MainLooper.WaitUntilIdle();
            while (OnMain(() => !ActivityThread.AppClosed && Build().Any(i => i.Text == "(busy)"))
                && System.Environment.TickCount64 - start < 30000);
        }

        /// <summary>Closes the app (Application sleeps, activities are destroyed).</summary>
        public void Stop()
        {
            Looper.MainLooper.Post(ActivityThread.Close);
            WaitIdle();
        }

        /// <summary>One touch: "tap &lt;text&gt;", "back", "menu", or "resume" (the phone put aside and taken up again).</summary>
        public void Input(string line)
        {
            line = line.Trim();
            var word = line.Split(' ')[0].ToLowerInvariant();
            var argument = line.Substring(word.Length).Trim();
            switch (word)
            {
                case "tap":
                    Looper.MainLooper.Post(() => Tap(argument));
                    break;
                case "back":
                    Looper.MainLooper.Post(() => ActivityThread.Top?.OnBackPressed());
                    break;
                case "menu":
                    Looper.MainLooper.Post(() =>
                    {
                        var flyout = Platform.ShownPages().OfType<FlyoutPage>().FirstOrDefault();
                        if (flyout != null)
                            flyout.IsPresented = true;
                        else
                            AddEvent("(no menu on this screen)");
                    });
                    break;
                case "resume":
                    Looper.MainLooper.Post(() => ActivityThread.Background(true));
                    Looper.MainLooper.Post(() => ActivityThread.Background(false));
                    break;
                default:
                    AddEvent($"(unknown input: {line})");
                    break;
            }
            WaitIdle();
        }

        void Tap(string text)
        {
            var items = Build().Where(i => i.Text != null).ToList();
            var item = items.FirstOrDefault(i => i.Tap != null && i.Text == text)
                ?? items.FirstOrDefault(i => i.Tap != null && string.Equals(i.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(i => string.Equals(i.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(i => i.Tap != null && i.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            if (item == null)
                AddEvent($"(nothing shows \"{text}\")");
            else if (item.Tap == null)
                AddEvent($"(\"{text}\" does nothing when tapped)");
            else
                item.Tap();
        }

        /// <summary>What the screen shows now, as text.</summary>
        public string Screen() => OnMain(() =>
        {
            var sb = new StringBuilder();
            if (ActivityThread.AppClosed)
                sb.AppendLine("(app closed: home screen)");
            else
                foreach (var item in Build().Where(i => !i.Hidden))
                    sb.AppendLine(item.Text);
            lock (Events)
            {
                foreach (var e in Events)
                    sb.AppendLine(e);
                Events.Clear();
            }
            lock (Forms.OpenedUris)
            {
                foreach (var uri in Forms.OpenedUris)
                    sb.AppendLine("[opened] " + uri);
                Forms.OpenedUris.Clear();
            }
            return sb.ToString().TrimEnd();
        });

        /// <summary>Runs a look at the screen on the main thread and returns what it found.</summary>
        static T OnMain<T>(Func<T> look)
        {
            T result = default;
            new LooperSynchronizationContext(Looper.MainLooper).Send(_ => result = look(), null);
            return result;
        }

        // ---- the screen as a list of items, outermost page first ----

        List<Item> Build()
        {
            var items = new List<Item>();
            var pages = Platform.ShownPages();
            if (pages.Count == 0)
            {
                items.Add(new Item { Text = "(splash)" });
                return items;
            }
            AddPage(items, pages[0]);
            return items;
        }

        void AddPage(List<Item> items, Page page)
        {
            switch (page)
            {
                case FlyoutPage flyout:
                    if (flyout.IsPresented)
                    {
                        items.Add(new Item { Text = "--- menu (open) ---" });
                        AddPage(items, flyout.Flyout);
                        items.Add(new Item { Text = "--- end of menu ---" });
                    }
                    AddPage(items, flyout.Detail);
                    return;
                case NavigationPage navigation:
                    if (navigation.CurrentPage != null)
                    {
                        AddTitle(items, navigation.CurrentPage, navigation, Platform.ShownPages().OfType<FlyoutPage>().Any());
                        AddPageContent(items, navigation.CurrentPage);
                    }
                    return;
                case TabbedPage tabbed:
                    if (tabbed.CurrentPage != null)
                        AddPage(items, tabbed.CurrentPage);
                    return;
                default:
                    if (!(page.Parent is FlyoutPage) && (!string.IsNullOrEmpty(page.Title) || page.ToolbarItems.Count > 0))
                        AddTitle(items, page, null, false);
                    AddPageContent(items, page);
                    return;
            }
        }

        void AddTitle(List<Item> items, Page page, NavigationPage navigation, bool hamburger)
        {
            var back = navigation != null && navigation.Navigation.NavigationStack.Count > 1;
            var bar = (back ? "< " : hamburger ? "= " : "") + (page.Title ?? "");
            items.Add(new Item { Text = $"== {bar.Trim()} ==" });
            foreach (var tool in page.ToolbarItems.Concat(navigation?.ToolbarItems ?? Enumerable.Empty<ToolbarItem>()))
            {
                var text = !string.IsNullOrEmpty(tool.Text) ? tool.Text : (tool.IconImageSource as FileImageSource)?.File;
                var item = tool;
                items.Add(new Item { Text = $"[toolbar: {text}]", Tap = () => ((IMenuItemController)item).Activate() });
                items.Add(new Item { Text = text, Tap = () => ((IMenuItemController)item).Activate(), Hidden = true });
            }
        }

        void AddPageContent(List<Item> items, Page page)
        {
            if (page is ContentPage content && content.Content != null)
                AddElement(items, content.Content);
        }

        void AddElement(List<Item> items, Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    var text = LabelText(label);
                    if (text != null)
                        items.Add(new Item { Text = text, Tap = TapFor(label) });
                    return;
                case Button button:
                    items.Add(new Item { Text = $"[{button.Text}]", Tap = () => ((IButtonController)button).SendClicked() });
                    items.Add(new Item { Text = button.Text, Tap = () => ((IButtonController)button).SendClicked() , Hidden = true });
                    return;
                case Switch toggle:
                    items.Add(new Item { Text = $"(switch {(toggle.IsToggled ? "on" : "off")})", Tap = () => toggle.IsToggled = !toggle.IsToggled });
                    return;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)";
                    items.Add(new Item { Text = $"(picker{(string.IsNullOrEmpty(picker.Title) ? "" : " " + picker.Title)}: {selected} | choices: {string.Join(" / ", picker.Items)})" });
                    for (int i = 0; i < picker.Items.Count; i++)
                    {
                        var index = i;
                        items.Add(new Item { Text = picker.Items[i], Tap = () => picker.SelectedIndex = index , Hidden = true });
                    }
                    return;
                case Image image:
                    var tap = TapFor(image);
                    if (image.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                        items.Add(new Item { Text = $"(image {(image.Source as FileImageSource)?.File})", Tap = tap });
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        items.Add(new Item { Text = "(busy)" });
                    return;
                case Entry entry:
                    items.Add(new Item { Text = $"(entry: {entry.Text ?? entry.Placeholder})" });
                    return;
                case ListView list:
                    AddList(items, list);
                    return;
                case Xamarin.Forms.Maps.Map map:
                    AddMap(items, map);
                    return;
                case SfChart chart:
                    AddChart(items, chart);
                    return;
            }
            foreach (var child in Children(element))
                AddElement(items, child);
        }

        /// <summary>A label's text on one line, or null when it shows none.</summary>
        static string LabelText(Label label)
        {
            var text = label.FormattedText?.ToString() ?? label.Text;
            return string.IsNullOrWhiteSpace(text) ? null : text.Trim().Replace("\r", "").Replace("\n", " / ");
        }

        /// <summary>An element's children in reading order: a grid's by row, then column.</summary>
        static List<Element> Children(Element element)
        {
            IEnumerable<Element> children = ((IElementController)element).LogicalChildren;
            if (element is Grid)
                children = children.OrderBy(c => Grid.GetRow((BindableObject)c)).ThenBy(c => Grid.GetColumn((BindableObject)c));
            return children.ToList();
        }

        /// <summary>A tap on a view: the nearest tap gesture on it or an ancestor, else the switch beside it.</summary>
        Action TapFor(View view)
        {
            for (Element e = view; e != null && !(e is Page); e = e.Parent)
            {
                if (e is View v)
                {
                    var gesture = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (gesture != null)
                        return () => gesture.SendTapped(v);
                }
            }
            if (view.Parent is Layout<View> layout)
            {
                var toggle = layout.Children.OfType<Switch>().FirstOrDefault();
                if (toggle != null)
                    return () => toggle.IsToggled = !toggle.IsToggled;
            }
            return null;
        }

        void AddList(List<Item> items, ListView list)
        {
            Cell lastHeader = null;
            foreach (var (header, cell, group, index) in Platform.ListCells(list).ToList())
            {
                if (header != null && header != lastHeader)
                {
                    lastHeader = header;
                    var headerText = CellText(header);
                    if (!string.IsNullOrEmpty(headerText))
                        items.Add(new Item { Text = $"# {headerText}" });
                }
                if (cell == null)
                    continue;
                var row = cell;
                Action tap = () => list.NotifyRowTapped(group, index, row);
                items.Add(new Item { Text = $"- {CellText(cell)}", Tap = tap });
                items.Add(new Item { Text = CellText(cell), Tap = tap , Hidden = true });
                if (cell is ViewCell viewCell && viewCell.View != null)
                    foreach (var inner in Texts(viewCell.View))
                        items.Add(new Item { Text = inner, Tap = tap , Hidden = true });
            }
        }

        static string CellText(Cell cell)
        {
            switch (cell)
            {
                case TextCell text:
                    return string.IsNullOrEmpty(text.Detail) ? text.Text : $"{text.Text} | {text.Detail}";
                case ViewCell view:
                    return view.View == null ? "" : string.Join(" | ", Texts(view.View));
                default:
                    return cell?.ToString();
            }
        }

        static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            if (element is Label label)
            {
                var text = LabelText(label);
                if (text != null)
                    yield return text;
                yield break;
            }
            foreach (var child in Children(element))
                foreach (var text in Texts(child))
                    yield return text;
        }

        void AddMap(List<Item> items, Xamarin.Forms.Maps.Map map)
        {
            if (!(Platform.GetRenderer(map) is MapRenderer renderer) || renderer.Control == null)
            {
                items.Add(new Item { Text = "(map loading)" });
                return;
            }
            var google = renderer.Control.Map;
            var camera = google.CameraPosition;
            var style = google.Style == null ? "default" : google.Style.Json.Contains("#242f3e") ? "dark" : "light";
            items.Add(new Item { Text = FormattableString.Invariant($"(map: {style} style, centre {camera.Target.Latitude:0.#####},{camera.Target.Longitude:0.#####}, zoom {camera.Zoom:0.##})") });
            foreach (var overlay in google.TileOverlays)
            {
                if (overlay.TileProvider is UrlTileProvider provider)
                {
                    var z = (int)Math.Floor(camera.Zoom);
                    var n = Math.Pow(2, z);
                    var x = (int)Math.Floor((camera.Target.Longitude + 180) / 360 * n);
                    var latRad = camera.Target.Latitude * Math.PI / 180;
                    var y = (int)Math.Floor((1 - Math.Log(Math.Tan(latRad) + 1 / Math.Cos(latRad)) / Math.PI) / 2 * n);
                    items.Add(new Item { Text = $"(tile overlay: {provider.GetTileUrl(x, y, z)})" });
                }
            }
            foreach (var marker in google.Markers.ToList())
            {
                var m = marker;
                var bitmap = m.Icon?.Bitmap;
                var drawn = bitmap == null ? "" : string.Concat(bitmap.Drawn.Where(d => d.Contains("(stroke ") && !d.StartsWith(" (stroke ")).Select(d =>
                    $" text \"{d.Substring(0, d.LastIndexOf(" (stroke "))}\" outline {d.Substring(d.LastIndexOf(" (stroke ") + 9).Split(' ')[0]}"));
                var turn = m.IsFlat ? FormattableString.Invariant($" rotated {m.Rotation:0.#}") : "";
                var snippet = string.IsNullOrEmpty(m.Snippet) ? "" : $" | {m.Snippet}";
                var info = m.IsInfoWindowShown ? " (info shown)" : "";
                Action tap = () =>
                {
                    // One tap here clicks both the marker and its info window; on a phone these
                    // are two taps, the second on the window that the first one opens.
                    google.ClickMarker(m);
                    google.ClickInfoWindow(m);
                };
                items.Add(new Item
                {
                    Text = FormattableString.Invariant($"(marker {m.Title}{snippet} | {bitmap?.Name}{drawn}{turn} | at {m.Position.Latitude:0.#####},{m.Position.Longitude:0.#####}){info}"),
                    Tap = tap
                });
                items.Add(new Item { Text = m.Title, Tap = tap , Hidden = true });
            }
        }

        void AddChart(List<Item> items, SfChart chart)
        {
            items.Add(new Item { Text = $"(chart: {chart.Title?.Text})" });
            items.Add(new Item { Text = $"(x axis: {chart.PrimaryAxis?.Title?.Text}; y axis: {chart.SecondaryAxis?.Title?.Text})" });
            foreach (var series in chart.Series)
            {
                var count = series.ItemsSource?.Cast<object>().Count() ?? 0;
                var axis = series is LineSeries line && line.YAxis != null ? $", own y axis: {line.YAxis.Title?.Text}" : "";
                items.Add(new Item { Text = $"(series {series.Label}: {(series.IsVisible ? "visible" : "hidden")}, {count} points{axis})" });
            }
        }

        /// <summary>Counts HTTP requests in flight so the phone is not idle while one runs.</summary>
        sealed class HttpWatcher : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, (name, a, b) => true);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    Interlocked.Increment(ref Looper.PendingOutside);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    // Stop comes with the reply's headers; its body is still read before the
                    // continuation is posted, so the request counts a little longer.
                    System.Threading.Tasks.Task.Delay(500).ContinueWith(_ =>
                    {
                        Looper.MainLooper.Post(() => { });
                        Interlocked.Decrement(ref Looper.PendingOutside);
                    });
                }
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
