// Stand-in for the Mono.Android types 002 calls (Android.App, Android.Content(.Res/.PM), Android.OS, Android.Views,
// Android.Widget, Android.Util, Android.Runtime, plus the namespaces 002 imports only) and AndroidX AppCompatActivity.
// The app package (manifest, Resources/, Assets/) is the folder given in ActivityThread.PackageDirectory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool NoHistory { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : ContextWrapper
    {
        static readonly Application Instance = new Application();

        public static Context Context => Instance;
    }

    public class Activity : ContextThemeWrapper
    {
        public bool IsFinishing { get; private set; }

        /// <summary>
        /// Only stores the value; unlike Android, setting it here does not rotate the screen or
        /// restart anything.
        /// </summary>
        public ScreenOrientation RequestedOrientation { get; set; }

        /// <summary>
        /// These lifecycle methods are empty in this stub; Android's base versions do framework
        /// work and throw SuperNotCalledException when an override skips them.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        public virtual void OnBackPressed() => Finish();

        public void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            ActivityThread.Finished(this);
        }

        internal void PerformCreate(Bundle bundle) => OnCreate(bundle);
        internal void PerformStart() => OnStart();
        internal void PerformRestart() => OnRestart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
    }

    /// <summary>The system side that starts activities on the main loop and keeps the back stack.</summary>
    public static class ActivityThread
    {
        static readonly List<Activity> Stack = new List<Activity>();

        /// <summary>The installed app: the folder holding Properties/AndroidManifest.xml, Resources/ and Assets/.</summary>
        public static string PackageDirectory { get; set; }

        public static Activity Top => Stack.Count == 0 ? null : Stack[Stack.Count - 1];

        public static bool AppClosed { get; private set; }

        public static XDocument Manifest => XDocument.Load(Path.Combine(PackageDirectory, "Properties", "AndroidManifest.xml"));

        public static void StartActivity(Type type) => Looper.MainLooper.Post(() => Launch(type));

        static void Launch(Type type)
        {
            var previous = Top;
            previous?.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type);
            Stack.Add(activity);
            AppClosed = false;
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            if (previous != null)
            {
                previous.PerformStop();
                var attr = (ActivityAttribute)Attribute.GetCustomAttribute(previous.GetType(), typeof(ActivityAttribute));
                if (attr != null && attr.NoHistory && Stack.Remove(previous))
                    previous.PerformDestroy();
            }
        }

        /// <summary>
        /// On finish this stub pauses, stops and destroys the finishing activity before the next
        /// one restarts and resumes; Android resumes the next activity first and stops and destroys
        /// the finished one after.
        /// </summary>
        internal static void Finished(Activity activity) => Looper.MainLooper.Post(() =>
        {
            if (!Stack.Remove(activity))
                return;
            activity.PerformPause();
            activity.PerformStop();
            activity.PerformDestroy();
            var next = Top;
            if (next == null)
            {
                AppClosed = true;
                return;
            }
            next.PerformRestart();
            next.PerformStart();
            next.PerformResume();
        });

        /// <summary>The app is closed: every activity is stopped and destroyed, top first.</summary>
        public static void Close()
        {
            while (Stack.Count > 0)
            {
                var top = Top;
                Stack.Remove(top);
                top.PerformPause();
                top.PerformStop();
                top.PerformDestroy();
            }
            AppClosed = true;
        }

        /// <summary>The phone is put aside (true) or taken up again (false): the top activity is stopped or restarted.</summary>
        public static void Background(bool toBackground)
        {
            var top = Top;
            if (top == null)
                return;
            if (toBackground)
            {
                top.PerformPause();
                top.PerformStop();
            }
            else
            {
                top.PerformRestart();
                top.PerformStart();
                top.PerformResume();
            }
        }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public Resources Resources => Resources.Shared;

        public AssetManager Assets { get; } = new AssetManager();

        public PackageManager PackageManager { get; } = new PackageManager();

        public string PackageName => (string)Android.App.ActivityThread.Manifest.Root.Attribute("package");

        public void StartActivity(Type type) => Android.App.ActivityThread.StartActivity(type);
    }

    public class ContextWrapper : Context
    {
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }
}

namespace Android.Content.Res
{
    [Flags]
    public enum UiMode
    {
        NightUndefined = 0,
        TypeNormal = 0x01,
        NightNo = 0x10,
        NightYes = 0x20,
        NightMask = 0x30
    }

    public class Configuration : Java.Lang.Object
    {
        // The phone's night-mode setting: env PHONE_NIGHT_MODE=yes|no (default no).
        public UiMode UiMode => UiMode.TypeNormal |
            (string.Equals(System.Environment.GetEnvironmentVariable("PHONE_NIGHT_MODE")?.Trim(), "yes", StringComparison.OrdinalIgnoreCase)
                ? UiMode.NightYes : UiMode.NightNo);
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();

        const int DrawableBase = 0x7f080000;

        public Configuration Configuration { get; } = new Configuration();

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        static string[] Drawables()
        {
            var dir = Path.Combine(Android.App.ActivityThread.PackageDirectory, "Resources", "drawable");
            return Directory.Exists(dir)
                ? Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray()
                : new string[0];
        }

        /// <summary>
        /// Only drawables are found, numbered by ordinal-sorted file name from DrawableBase + 1
        /// (with a.png and b.png, "b" gives 0x7f080002), and defPackage is ignored; Android takes
        /// ids from the generated resource table and resolves every resource type.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defType != "drawable")
                return 0;
            var files = Drawables();
            var index = Array.FindIndex(files, f => Path.GetFileNameWithoutExtension(f) == name);
            return index < 0 ? 0 : DrawableBase + index + 1;
        }

        internal string DrawableFile(int id)
        {
            var files = Drawables();
            var index = id - DrawableBase - 1;
            return index >= 0 && index < files.Length
                ? Path.Combine(Android.App.ActivityThread.PackageDirectory, "Resources", "drawable", files[index])
                : null;
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) =>
            File.OpenRead(Path.Combine(Android.App.ActivityThread.PackageDirectory, "Assets", fileName));
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        None = 0
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        Sensor = 4
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
        public long LongVersionCode { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// A package other than the manifest's throws InvalidOperationException here, where Android
        /// throws PackageManager.NameNotFoundException; the flags are ignored.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var root = Android.App.ActivityThread.Manifest.Root;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            if ((string)root.Attribute("package") != packageName)
                throw new InvalidOperationException("NameNotFoundException: " + packageName);
            return new PackageInfo
            {
                PackageName = packageName,
                VersionName = (string)root.Attribute(android + "versionName"),
                LongVersionCode = long.Parse((string)root.Attribute(android + "versionCode") ?? "0")
            };
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Froyo = 8,
        Lollipop = 21,
        P = 28,
        Q = 29,
        R = 30
    }

    public class Build
    {
        public class VERSION
        {
            /// <summary>
            /// Always API 30 in this stub; on a device it is the running Android version.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public sealed class Bundle : Java.Lang.Object
    {
    }

    public class Environment : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 2 in this stub; Android reports the device's own density.
        /// </summary>
        public float Density => 2f;
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 0x01,
        CenterVertical = 0x10,
        Center = 0x11
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public TextAlignment TextAlignment { get; set; }

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
    }
}

namespace Android.Widget
{
    public class FrameLayout : Android.Views.ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class TextView : Android.Views.View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }

        public Android.Views.GravityFlags Gravity { get; set; }

        public int Width { get; private set; }

        public float TextSize { get; private set; }

        public Android.Util.ComplexUnitType TextSizeUnit { get; private set; }

        public bool AllCaps { get; private set; }

        public void SetWidth(int pixels) => Width = pixels;

        public void SetTextSize(Android.Util.ComplexUnitType unit, float size)
        {
            TextSizeUnit = unit;
            TextSize = size;
        }

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
            SetAllCaps(true);
        }
    }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.View
    {
        public WebView(Context context) : base(context) { }
    }
}

namespace Android.Text
{
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}
