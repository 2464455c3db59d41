// Stand-in for the Xamarin.Forms Android platform (Xamarin.Forms.Platform.Android, FormsViewGroup and the
// ExportRendererAttribute of the Android build): Forms.Init installs the platform services on the main loop,
// FormsAppCompatActivity runs the Application, and Platform creates the registered renderers for the elements of
// the pages on screen (once per element) and sends Appearing/Disappearing as pages come and go. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }

        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Links the app asked to open (Device.OpenUri / Launcher), in order; the host shows and clears them.</summary>
        public static readonly List<string> OpenedUris = new List<string>();

        public static void Init(Context activity, Bundle bundle)
        {
            if (IsInitialized)
                return;
            // Load the app's referenced assemblies so the attribute scans below see them.
            foreach (var name in activity.GetType().Assembly.GetReferencedAssemblies())
                Assembly.Load(name);
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            // Always Phone here; Xamarin.Forms picks Tablet on large screens.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }
    }

    sealed class ResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Returns an empty dictionary, so the Device.Styles keys have no values here;
        /// Xamarin.Forms fills them from the Android theme.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Screen size and scale are fixed at a 1080×2340 phone at factor 2 in this stub; Xamarin.Forms
    /// reads them from the device.
    /// </summary>
    sealed class AndroidDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 2340);
        public override Size ScaledScreenSize => new Size(540, 1170);
        public override double ScalingFactor => 2;
    }

    sealed class LoopTicker : Ticker
    {
        Timer _timer;

        protected override void EnableTimer() =>
            _timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals()), null, 16, 16);

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    sealed class AndroidPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        public OSAppTheme RequestedTheme =>
            (global::Android.App.Application.Context.Resources.Configuration.UiMode & global::Android.Content.Res.UiMode.NightMask) == global::Android.Content.Res.UiMode.NightYes
                ? OSAppTheme.Dark : OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

        public Ticker CreateTicker() => new LoopTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Default:
                    if (typeof(Label).IsAssignableFrom(targetElementType) || typeof(Button).IsAssignableFrom(targetElementType))
                        return 14;
                    return 18;
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 18;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 14;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: throw new ArgumentOutOfRangeException(nameof(size));
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }

        /// <summary>
        /// Throws in this stub; Xamarin.Forms on Android gives the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Records the link instead of starting an Android intent to open it.
        /// </summary>
        public void OpenUriAction(Uri uri)
        {
            lock (Forms.OpenedUris)
                Forms.OpenedUris.Add(uri.ToString());
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Looper.MainLooper.Post(() =>
            {
                if (timer != null && !callback())
                {
                    timer.Dispose();
                    timer = null;
                }
            }), null, interval, interval);
        }

        public void QuitApplication() => global::Android.App.ActivityThread.Top?.Finish();

        /// <summary>
        /// Always 0×0 in this stub; Xamarin.Forms measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(0, 0));
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
    }

    public class FormsViewGroup : global::Android.Views.ViewGroup
    {
        public FormsViewGroup(Context context) : base(context) { }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl() =>
            (TNativeView)Activator.CreateInstance(typeof(TNativeView), Context);

        protected void SetNativeControl(TNativeView control) => Control = control;

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
                SetNativeControl(CreateNativeControl());
        }
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
                Update();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only text and font size follow the Label in this stub; the Xamarin.Forms renderer
            // also applies color, alignment, line breaking and more.
            if (e.PropertyName == Label.TextProperty.PropertyName || e.PropertyName == Label.FormattedTextProperty.PropertyName)
                Control.Text = Element.FormattedText?.ToString() ?? Element.Text;
            else if (e.PropertyName == Label.FontSizeProperty.PropertyName)
                Control.SetTextSize(global::Android.Util.ComplexUnitType.Sp, (float)Element.FontSize);
        }

        void Update()
        {
            Control.Text = Element.FormattedText?.ToString() ?? Element.Text;
            Control.SetTextSize(global::Android.Util.ComplexUnitType.Sp, (float)Element.FontSize);
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                Control.Text = Element.Text;
                Control.SetTextSize(global::Android.Util.ComplexUnitType.Sp, (float)Element.FontSize);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // After creation only Text changes reach the native button here; font size and other
            // property changes are ignored, unlike Xamarin.Forms.
            if (e.PropertyName == Button.TextProperty.PropertyName)
                Control.Text = Element.Text;
        }
    }

    public static class FontExtensions
    {
        public static float ToScaledPixel(this Font self)
        {
            if (self.IsDefault)
                return 14;
            if (self.UseNamedSize)
            {
                switch (self.NamedSize)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Default:
                    case NamedSize.Medium: return 14;
                    case NamedSize.Large: return 18;
                }
            }
            return (float)self.FontSize;
        }
    }

    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        Application _application;
        bool _restarted;

        protected void LoadApplication(Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            Platform.Attach(this);
            application.SendStart();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            _restarted = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_restarted)
            {
                _restarted = false;
                _application?.SendResume();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            _application?.SendSleep();
        }

        public override void OnBackPressed()
        {
            if (_application?.MainPage != null && _application.MainPage.SendBackButtonPressed())
                return;
            base.OnBackPressed();
        }
    }

    /// <summary>What is on screen: the pages shown, and a renderer per element of them, made when the loop goes idle.</summary>
    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> Renderers =
            new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        static List<Page> _appeared = new List<Page>();
        static Context _context;

        internal static void Attach(Context context)
        {
            if (_context == null)
                Looper.MainLooper.AddIdleHandler(Update);
            _context = context;
        }

        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            element != null && Renderers.TryGetValue(element, out var renderer) ? renderer : null;

        /// <summary>The pages on screen, outermost first: the top modal page or the main page, then each container's shown child.</summary>
        public static List<Page> ShownPages()
        {
            var list = new List<Page>();
            var main = Application.Current?.MainPage;
            if (main == null)
                return list;
            var page = main.Navigation.ModalStack.LastOrDefault() ?? main;
            Add(list, page);
            return list;
        }

        static void Add(List<Page> list, Page page)
        {
            if (page == null)
                return;
            list.Add(page);
            switch (page)
            {
                case FlyoutPage flyout:
                    Add(list, flyout.Flyout);
                    Add(list, flyout.Detail);
                    break;
                case NavigationPage navigation:
                    Add(list, navigation.CurrentPage);
                    break;
                case TabbedPage tabbed:
                    Add(list, tabbed.CurrentPage);
                    break;
                case CarouselPage carousel:
                    Add(list, carousel.CurrentPage);
                    break;
            }
        }

        /// <summary>The cells a ListView shows: (group header or null, cell) in order.</summary>
        public static IEnumerable<(Cell header, Cell cell, int group, int index)> ListCells(ListView listView)
        {
            ITemplatedItemsList<Cell> items = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            if (!listView.IsGroupingEnabled)
            {
                for (int i = 0; i < items.Count; i++)
                    yield return (null, items[i], 0, i);
                yield break;
            }
            for (int g = 0; g < items.Count; g++)
            {
                var group = items.GetGroup(g);
                var header = group.HeaderContent;
                if (group.Count == 0)
                    yield return (header, null, g, -1);
                for (int i = 0; i < group.Count; i++)
                    yield return (header, group[i], g, i);
            }
        }

        static void Update()
        {
            var pages = ShownPages();
            foreach (var gone in _appeared.Where(p => !pages.Contains(p)).Reverse().ToList())
                gone.SendDisappearing();
            foreach (var page in pages)
            {
                page.IsPlatformEnabled = true;
                if (!_appeared.Contains(page))
                    page.SendAppearing();
            }
            _appeared = pages;
            foreach (var page in pages)
                CreateRenderers(page);
        }

        static void CreateRenderers(Element element)
        {
            if (element is VisualElement visual && !Renderers.TryGetValue(visual, out _)
                && Registrar.Registered.GetHandlerTypeForObject(visual) != null)
            {
                var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(visual, _context);
                if (renderer != null)
                {
                    Renderers.Add(visual, renderer);
                    renderer.SetElement(visual);
                }
            }
            if (element is Page && !(element is ContentPage))
                return; // container pages: their shown children are walked on their own
            if (element is ListView listView)
            {
                Cell lastHeader = null;
                foreach (var (header, cell, _, _) in ListCells(listView).ToList())
                {
                    if (header is ViewCell headerCell && header != lastHeader)
                        CreateRenderers(headerCell.View);
                    lastHeader = header;
                    if (cell is ViewCell viewCell)
                        CreateRenderers(viewCell.View);
                }
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                CreateRenderers(child);
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public abstract class ViewRenderer<TView, TControl> : Xamarin.Forms.Platform.Android.ViewRenderer<TView, TControl>
        where TView : View where TControl : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }
    }

    public abstract class PickerRendererBase<TControl> : ViewRenderer<Picker, TControl> where TControl : global::Android.Views.View
    {
        public PickerRendererBase(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
                UpdatePicker();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Picker.SelectedIndexProperty.PropertyName || e.PropertyName == Picker.TitleProperty.PropertyName)
                UpdatePicker();
        }

        /// <summary>
        /// Only the shown text is kept: the selected item, or the title when the index is out of
        /// range (such as -1); no choice dialog exists as it does in Xamarin.Forms.
        /// </summary>
        void UpdatePicker()
        {
            if (Control is global::Android.Widget.TextView text)
                text.Text = Element.SelectedIndex >= 0 && Element.SelectedIndex < Element.Items.Count
                    ? Element.Items[Element.SelectedIndex] : Element.Title;
        }
    }

    public class PickerRenderer : PickerRendererBase<global::Android.Widget.EditText>
    {
        public PickerRenderer(Context context) : base(context) { }
    }
}
