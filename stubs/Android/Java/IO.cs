// Stand-in for Mono.Android's Java.IO and Java.Util: files, enumerations, bit sets, locales and zip
// archives, handed on to System.IO.
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File parent, string child) { Path = System.IO.Path.Combine(parent.Path, child); }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public bool IsDirectory => System.IO.Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
        public long Length() => IsFile ? new System.IO.FileInfo(Path).Length : 0;
        /// <summary>
        /// This returns true even when the directory already existed, and it throws when creation
        /// fails, unlike Java, where mkdirs returns true only if it created the directory and
        /// returns false otherwise.
        /// </summary>
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(Path); return true; }
        public override string ToString() => Path;
    }
}

namespace Java.Util
{
    public interface IEnumeration : Android.Runtime.IJavaObject
    {
        bool HasMoreElements { get; }
        Java.Lang.Object NextElement();
    }

    public class BitSet : Java.Lang.Object
    {
        private readonly HashSet<int> bits;
        public BitSet(IEnumerable<int> bits) { this.bits = new HashSet<int>(bits); }
        public bool Get(int index) => bits.Contains(index);
    }

    public class Locale : Java.Lang.Object
    {
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentCulture.Name);
        private readonly string name;
        public Locale(string name) { this.name = name; }
        public string DisplayName => System.Globalization.CultureInfo.GetCultureInfo(name).DisplayName;
        /// <summary>
        /// This takes the second part of the .NET culture name, so "zh-Hans-CN" gives "Hans",
        /// unlike Java's Locale, which gives the region, "CN".
        /// </summary>
        public string Country => name.Contains('-') ? name.Split('-')[1] : "";
        public override string ToString() => name.Replace('-', '_');
    }
}

namespace Java.Util.Zip
{
    public class ZipEntry : Java.Lang.Object
    {
        internal ZipArchiveEntry Entry { get; }
        internal ZipEntry(ZipArchiveEntry entry) { Entry = entry; }
        public string Name => Entry.FullName;
        public long Size => Entry.Length;
        public bool IsDirectory => Name.EndsWith("/");
    }

    /// <summary>A zip archive on disk, read through System.IO.Compression.</summary>
    public class ZipFile : Java.Lang.Object
    {
        private readonly ZipArchive archive;
        public ZipFile(string path) { archive = System.IO.Compression.ZipFile.OpenRead(path); }

        public IEnumeration Entries() => new Enumeration(archive.Entries.Select(e => (Java.Lang.Object)new ZipEntry(e)).ToList());
        public ZipEntry GetEntry(string name) => archive.GetEntry(name) is ZipArchiveEntry e ? new ZipEntry(e) : null;
        public System.IO.Stream GetInputStream(ZipEntry entry) => entry.Entry.Open();
        public int Size() => archive.Entries.Count;
        public void Close() => archive.Dispose();
        public override void Dispose() => archive.Dispose();

        private class Enumeration : Java.Lang.Object, IEnumeration
        {
            private readonly List<Java.Lang.Object> items;
            private int next;
            public Enumeration(List<Java.Lang.Object> items) { this.items = items; }
            public bool HasMoreElements => next < items.Count;
            public Java.Lang.Object NextElement() => items[next++];
        }
    }
}
