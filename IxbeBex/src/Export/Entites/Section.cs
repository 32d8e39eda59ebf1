using System.Collections.Generic;
using Android.Graphics;

namespace IxbeBex.Export.Entites
{
    /// <summary>
    /// A titled block of entries, which may hold sub-sections of its own. Report draws the icon
    /// next to the title; IconAsBitmap wins over IconResourceId when both are set.
    /// </summary>
    public class Section
    {
        public string Title { get; set; }
        public string SubTitle { get; set; }

        /// <summary>
        /// A raw PNG resource id (Resource.Raw.*), opened with OpenRawResource.
        /// </summary>
        public int? IconResourceId { get; set; }
        public Bitmap IconAsBitmap { get; set; }

        /// <summary>
        /// Prints a sub-section's title in a monospace font, for file contents and the like.
        /// </summary>
        public bool UseMonospaceFont { get; set; }

        /// <summary>
        /// Gives the value column most of the width, for long values such as paths.
        /// </summary>
        public bool HasWideValueColumn { get; set; }

        /// <summary>
        /// Starts empty and is never null.
        /// </summary>
        public List<Section> Sections { get; } = new List<Section>();

        /// <summary>
        /// Starts empty and is never null.
        /// </summary>
        public List<Entry> Entries { get; } = new List<Entry>();
    }
}
