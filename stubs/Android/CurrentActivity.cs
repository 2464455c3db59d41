// Stand-in for the NuGet package Plugin.CurrentActivity: the current activity and the app context.
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Context AppContext { get; }
        Activity Activity { get; set; }
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    sealed class CurrentActivityImplementation : ICurrentActivity
    {
        public Context AppContext => Application.Context;

        public Activity Activity { get; set; }

        /// <summary>
        /// Only stores this activity; the real plugin also tracks later activities through
        /// lifecycle callbacks.
        /// </summary>
        public void Init(Activity activity, Bundle bundle) => Activity = activity;
    }
}
