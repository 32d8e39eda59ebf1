// Stand-in for Mono.Android's Android.Content.Res: ids come from the app's Resource.Designer.cs,
// values from the app's Resources/ folder (values/*.xml, layout/, menu/, raw/, drawable/), read by
// name at run time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        public static Resources Instance { get; } = new Resources();
        /// <summary>
        /// Android's system resources hold only framework resources; in this stub they are this
        /// same instance, holding the app's resources.
        /// </summary>
        public static Resources System => Instance;

        private readonly Dictionary<int, (string Type, string Name)> names = new Dictionary<int, (string, string)>();
        private readonly Dictionary<(string, string), string> values = new Dictionary<(string, string), string>();
        public string Directory { get; private set; }

        /// <summary>Reads every designer class given (nested String, Id, Layout, ... classes) and the resource folder.</summary>
        public void Load(string resourceDirectory, params Type[] designers)
        {
            Directory = resourceDirectory;
            foreach (var designer in designers)
            {
                foreach (var nested in designer.GetNestedTypes())
                {
                    var type = nested.Name.ToLowerInvariant();
                    foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        names[(int)field.GetValue(null)] = (type, field.Name);
                    }
                }
            }
            var valuesDir = Path.Combine(resourceDirectory, "values");
            if (!global::System.IO.Directory.Exists(valuesDir))
            {
                return;
            }
            foreach (var file in global::System.IO.Directory.GetFiles(valuesDir, "*.xml"))
            {
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    var type = e.Name.LocalName;
                    var name = (string)e.Attribute("name");
                    values[(type == "item" ? (string)e.Attribute("type") : type, name)] = Unescape(e.Value);
                }
            }
        }

        private static string Unescape(string value) => value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        public (string Type, string Name) NameOf(int id) => names.TryGetValue(id, out var n) ? n : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

        public int IdOf(string type, string name) => names.FirstOrDefault(p => p.Value.Type == type && p.Value.Name == name).Key;

        public string GetResourceEntryName(int id) => NameOf(id).Name;

        private string Value(int id, string type)
        {
            var n = NameOf(id);
            return values.TryGetValue((type, n.Name), out var v) ? v : throw new NotFoundException(type + "/" + n.Name);
        }

        public string GetString(int id) => Value(id, "string");
        /// <summary>
        /// Android keeps style spans in the returned text; this stub returns the plain string.
        /// </summary>
        public string GetText(int id) => GetString(id);
        public int GetInteger(int id) => int.Parse(Value(id, "integer"));

        /// <summary>Colours are #RGB, #ARGB, #RRGGBB or #AARRGGBB, or a reference to another colour.</summary>
        public int GetColor(int id) => ParseColor(Value(id, "color"));

        public int ParseColor(string value)
        {
            if (value.StartsWith("@color/"))
            {
                return ParseColor(values[("color", value.Substring(7))]);
            }
            return Android.Graphics.Color.ParseColor(value).ToArgb();
        }

        /// <summary>The file of a file resource (drawable, mipmap, raw, layout, menu, xml), whatever its ending.</summary>
        public string FileOf(int id)
        {
            var n = NameOf(id);
            var folders = global::System.IO.Directory.Exists(Directory ?? "")
                ? global::System.IO.Directory.GetDirectories(Directory).Where(d => Path.GetFileName(d) == n.Type || Path.GetFileName(d).StartsWith(n.Type + "-"))
                : Enumerable.Empty<string>();
            foreach (var folder in folders)
            {
                var file = global::System.IO.Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == n.Name || Path.GetFileName(f).StartsWith(n.Name + "."));
                if (file != null)
                {
                    return file;
                }
            }
            throw new NotFoundException(n.Type + "/" + n.Name);
        }

        public XDocument GetXml(int id) => XDocument.Load(FileOf(id));

        public Stream OpenRawResource(int id) => File.OpenRead(FileOf(id));

        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            var n = NameOf(id);
            if (n.Type == "color")
            {
                return new Android.Graphics.Drawables.ColorDrawable(new Android.Graphics.Color(GetColor(id)));
            }
            var file = FileOf(id);
            return new Android.Graphics.Drawables.BitmapDrawable(Android.Graphics.BitmapFactory.DecodeFile(file)) { ResourceName = n.Type + "/" + n.Name };
        }

        /// <summary>
        /// The theme is ignored here; Android uses it to resolve theme attributes in the drawable.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);

        public Android.Util.DisplayMetrics DisplayMetrics => Android.Util.DisplayMetrics.FromDevice();

        public class Theme : Java.Lang.Object { }
    }
}
