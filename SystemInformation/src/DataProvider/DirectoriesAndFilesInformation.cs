/*
 * Tracks four fixed system files and a map of Android directory paths, and exposes copies of both.
 * LoadInitialData creates an empty entry per file path and resolves each directory path.
 * LoadFileDetails or Refresh then read a file's existence and text into its entry. File loads and
 * the public getters lock on the instance and return copies, so callers never see an entry change
 * after they receive it.
 */
using Android.OS;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SystemInformation.DataProvider
{
    public class DirectoriesAndFilesInformation
    {


        #region Properties

        /// <summary>
        /// Entries are copied under the lock, so a concurrent load cannot change one mid-copy; the
        /// list is sorted by Filename, not by insertion order.
        /// </summary>
        public IReadOnlyCollection<FileInformation> AllFileInformation
        {
            get
            {
                var result = new List<FileInformation>();
                lock (this)
                {
                    foreach (var fi in FileInformationMap.Values.OrderBy(o => o.Filename))
                    {
                        result.Add(new FileInformation(fi));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Holds only the directories whose lookup succeeded in Fill, and stays empty until
        /// LoadInitialData has run.
        /// </summary>
        public IReadOnlyDictionary<OSDirectory, string> AllDirectoriesInformation
        {
            get
            {
                var result = new Dictionary<OSDirectory, string>();
                lock (this)
                {
                    foreach (var fi in DirectoryMap)
                    {
                        result.Add(fi.Key, fi.Value);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Keyed by full path, and keys come only from FileNames, so no other path has an entry.
        /// </summary>
        private ConcurrentDictionary<string, FileInformation> FileInformationMap { get; } = new();

        private ConcurrentDictionary<OSDirectory, string> DirectoryMap { get; } = new();

        #endregion Properties

        public DirectoriesAndFilesInformation()
        {
        }

        #region Files

        /// <summary>
        /// Runs Fill inline or on the thread pool, then calls OnComplete. As async void, a
        /// non-blocking call returns before Fill ends, so wait for OnComplete.
        /// </summary>
        public async void LoadInitialData(bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                Fill();
            }
            else await Task.Run(() => Fill());
            OnComplete?.Invoke();
        }

        private static readonly string[] FileNames = new[]
        {
            "/proc/cpuinfo",
            "/proc/meminfo",
            "/system/etc/hosts",
            "/system/etc/gps.conf"
        };
        /// <summary>
        /// TryAdd leaves an existing key untouched, so running Fill again keeps loaded file content
        /// and directory paths. Each directory lookup has its own try, so a failure only leaves
        /// that key out of the map.
        /// </summary>
        private void Fill()
        {
            foreach (var fn in FileNames)
            {
                FileInformationMap.TryAdd(fn, new FileInformation()
                {
                    Filename = fn
                });
            }


            try { DirectoryMap.TryAdd(OSDirectory.Data, Android.OS.Environment.DataDirectory.AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.Root, Android.OS.Environment.RootDirectory.AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.DownloadCache, Android.OS.Environment.DownloadCacheDirectory.AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalStorage, Android.OS.Environment.ExternalStorageDirectory.AbsolutePath); } catch (Exception) { }


            try { DirectoryMap.TryAdd(OSDirectory.ExternalDownload, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalAlarms, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryAlarms).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalDcim, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalDocuments, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalMovies, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryMovies).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalMusic, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryMusic).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalNotifications, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryNotifications).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalPictures, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalPodcasts, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPodcasts).AbsolutePath); } catch (Exception) { }
            try { DirectoryMap.TryAdd(OSDirectory.ExternalRingtones, Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryRingtones).AbsolutePath); } catch (Exception) { }

        }

        /// <summary>
        /// Fill never adds Unknown.
        /// </summary>
        public enum OSDirectory
        {
            Unknown,
            Root,
            Data,
            DownloadCache,
            ExternalStorage,
            ExternalDownload,
            ExternalAlarms,
            ExternalDcim,
            ExternalDocuments,
            ExternalMovies,
            ExternalMusic,
            ExternalNotifications,
            ExternalPictures,
            ExternalPodcasts,
            ExternalRingtones,
        }

        /// <summary>
        /// Returns a Task, so callers can await it as well as use OnComplete. OnComplete receives
        /// null when the load fails.
        /// </summary>
        public async Task LoadFileDetails(bool blockThread, string filename, Action<FileInformation> OnComplete)
        {
            FileInformation result = null;

            if (blockThread)
            {
                result = LoadFileDetailsInternal(filename);
            }
            else result = await Task.Run(() => LoadFileDetailsInternal(filename));
            OnComplete?.Invoke(result);
        }

        /// <summary>
        /// Updates the stored entry and returns a copy of it. For a filename not in FileNames, no
        /// entry is found, the access on the null result throws, and null is returned. When the
        /// file does not exist, Content keeps the text of any earlier read.
        /// </summary>
        public FileInformation LoadFileDetailsInternal(string filename)
        {
            lock (this)
            {
                try
                {
                    FileInformationMap.TryGetValue(filename, out var fi);
                    fi.Exists = global::System.IO.File.Exists(fi.Filename);
                    if (fi.Exists) fi.Content = global::System.IO.File.ReadAllText(fi.Filename);
                    // Set only once the read has gone through.
                    fi.LastUpdate = DateTime.UtcNow;
                    return new FileInformation(fi);
                }
                catch (Exception) { }
            }
            return null;
        }


        #endregion Files

        /// <summary>
        /// Reloads every tracked file in turn on the caller's thread and discards the returned
        /// copies, so only the stored entries change. Before LoadInitialData the map is empty and
        /// nothing happens.
        /// </summary>
        public void Refresh()
        {
            foreach (var fileInformation in FileInformationMap.Values)
            {
                LoadFileDetailsInternal(fileInformation.Filename);
            }
        }

        /// <summary>
        /// Setters are internal, so outside code only reads these values. LastUpdate stays null
        /// until a load of that file has gone through.
        /// </summary>
        public class FileInformation
        {
            public string Filename { get; internal set; }
            public bool Exists { get; internal set; }
            public DateTime? LastUpdate { get; internal set; }
            public string Content { get; internal set; }

            public FileInformation()
            {

            }

            public FileInformation(FileInformation fileInformation)
            {
                Filename = fileInformation.Filename;
                Exists = fileInformation.Exists;
                LastUpdate = fileInformation.LastUpdate;
                Content = fileInformation.Content;
            }
        }
    }
}
