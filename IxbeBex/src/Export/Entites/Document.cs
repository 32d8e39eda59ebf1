using System.Collections.Generic;

namespace IxbeBex.Export.Entites
{
    /// <summary>
    /// The whole export: one page per exported tab, in tab order. Report renders the title as the
    /// document heading and each page after it.
    /// </summary>
    public class Document
    {
        public string Title { get; set; }

        /// <summary>
        /// Starts empty and is never null; pages are added to it.
        /// </summary>
        public List<Page> Pages { get; } = new List<Page>();
    }
}
