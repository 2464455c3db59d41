// Stand-in for the Java interop types of Mono.Android: Java.Lang.Object, Java.Net.URL, Java.Util.Locale.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { }
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        readonly string _spec;

        public URL(string spec)
        {
            _spec = new Uri(spec).ToString();
        }

        public override string ToString() => _spec;
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        readonly string _tag;

        Locale(string tag)
        {
            _tag = tag;
        }

        // The device's language: env PHONE_LOCALE (e.g. "sv-SE", "en-US"), default sv-SE.
        public static Locale Default
        {
            get
            {
                var tag = System.Environment.GetEnvironmentVariable("PHONE_LOCALE");
                return new Locale(string.IsNullOrWhiteSpace(tag) ? "sv-SE" : tag.Trim().Replace('_', '-'));
            }
        }

        public string ToLanguageTag() => _tag;
    }
}
