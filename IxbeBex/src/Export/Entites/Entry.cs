using System.Collections.Generic;
using Android.Graphics;

namespace IxbeBex.Export.Entites
{
    /// <summary>
    /// One row of a section: a key and a value, as a data row shows them. A heading entry carries
    /// only a key; a framework entry carries its type labels and icon as well.
    /// </summary>
    public class Entry
    {
        public string Key { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Starts empty and is never null; Report prints the labels after the value.
        /// </summary>
        public List<string> Labels { get; } = new List<string>();

        public Bitmap IconAsBitmap { get; set; }
        public bool IsHeading { get; set; }
        public bool IsFramework { get; set; }
    }
}
