using System.Collections.Generic;

namespace IxbeBex.Export.Entites
{
    /// <summary>
    /// One exported tab: its caption as the title and one section per table or expandable entry
    /// the tab shows.
    /// </summary>
    public class Page
    {
        public string Title { get; set; }

        /// <summary>
        /// Starts empty and is never null; sections are added to it.
        /// </summary>
        public List<Section> Sections { get; } = new List<Section>();
    }
}
