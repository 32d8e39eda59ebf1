// Stand-in for the Android host: the phone itself. The host loads a device file (JSON) and every
// service of this stand-in answers from it; nothing here is canned.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Android.Runtime
{
    public static class HostDevice
    {
        public static JObject Data { get; private set; } = new JObject();
        public static string FilesDir { get; set; } = Path.Combine(Path.GetTempPath(), "ixbebex-files");
        public static string DeviceFileDirectory { get; private set; } = ".";

        /// <summary>
        /// The running app itself, as its AndroidManifest.xml declares it: Android always lists
        /// the app among the installed packages.
        /// </summary>
        public static JObject App { get; private set; } = new JObject();

        public static void LoadAppManifest(string manifestFile)
        {
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            var manifest = System.Xml.Linq.XDocument.Load(manifestFile).Root;
            App = new JObject
            {
                ["packageName"] = (string)manifest.Attribute("package"),
                ["versionName"] = (string)manifest.Attribute(android + "versionName"),
                ["versionCode"] = (long?)manifest.Attribute(android + "versionCode") ?? 0,
                ["requestedPermissions"] = new JArray(manifest.Elements("uses-permission").Select(e => (string)e.Attribute(android + "name"))),
            };
            var label = (string)manifest.Element("application")?.Attribute(android + "label");
            var resources = Android.Content.Res.Resources.Instance;
            App["label"] = label != null && label.StartsWith("@string/") ? resources.GetString(resources.IdOf("string", label.Substring(8))) : label;
        }

        public static void Load(string deviceFile)
        {
            Data = JObject.Parse(File.ReadAllText(deviceFile));
            DeviceFileDirectory = Path.GetDirectoryName(Path.GetFullPath(deviceFile));
        }

        public static void Set(JObject data, string directory = ".")
        {
            Data = data ?? new JObject();
            DeviceFileDirectory = directory;
        }

        /// <summary>A dotted path such as "build.version.sdkInt" in the device file; null where a part is missing.</summary>
        public static JToken Token(string path) => Token(Data, path);

        private static JToken Token(JToken t, string path)
        {
            foreach (var part in path.Split('.'))
            {
                t = (t as JObject)?.Properties().FirstOrDefault(p => string.Equals(p.Name, part, StringComparison.OrdinalIgnoreCase))?.Value;
                if (t == null) return null;
            }
            return t.Type == JTokenType.Null ? null : t;
        }

        public static T Get<T>(string path, T fallback = default) => Data.Get(path, fallback);

        public static IEnumerable<JObject> List(string path) => (Token(path) as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>();

        /// <summary>The installed packages: the device file's and the app itself.</summary>
        public static IEnumerable<JObject> Packages => List("packages").Concat(App["packageName"] != null ? new[] { App } : new JObject[0]);

        public static T Get<T>(this JToken token, string path, T fallback = default)
        {
            var t = Token(token, path);
            return t == null ? fallback : t.ToObject<T>();
        }

        /// <summary>A path in the device file, relative to the file's folder.</summary>
        public static string ResolvePath(string path) => path == null ? null : Path.GetFullPath(Path.Combine(DeviceFileDirectory, path));

        public static bool IsGranted(string permission) => Get<string[]>("permissions", new string[0]).Contains(permission);

        /// <summary>A denied permission is one whose rationale Android then asks the app to show.</summary>
        public static void Deny(string permission)
        {
            var list = Token("deniedPermissions") as JArray;
            if (list == null) { list = new JArray(); Data["deniedPermissions"] = list; }
            if (!list.Any(t => (string)t == permission)) list.Add(permission);
        }

        public static void Grant(string permission)
        {
            var list = Token("permissions") as JArray;
            if (list == null) { list = new JArray(); Data["permissions"] = list; }
            if (!IsGranted(permission)) list.Add(permission);
        }
    }
}
