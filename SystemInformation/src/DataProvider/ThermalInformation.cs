/*
 * Finds the kernel's thermal zones in sysfs once and keeps those with a readable name and a
 * plausible temperature. Update rereads only the stored temperature files. The queue of
 * ThermalZone objects is the shared state: UpdateInternal changes its entries in place under the
 * instance lock. GetAllThermalInformation copies the entries under that same lock, so callers
 * never see a half-updated set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SystemInformation.DataProvider
{
    public class ThermalInformation
    {
        private ConcurrentQueue<ThermalZone> ThermalZonesInternal { get; } = new ConcurrentQueue<ThermalZone>();


        public async void LoadInitialData(bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                Fill();
            }
            else
            {
                await Task.Run(() =>
                {
                    Fill();
                });
            }

            OnComplete?.Invoke();
        }

        private void Fill()
        {
            string rootDir = GetThermalRootDir();
            if (String.IsNullOrEmpty(rootDir)) { return; }

            // Checks thermal_zone0 through thermal_zone49. A zone missing its type or temp file,
            // with a blank name or an out-of-range reading, or that throws, is skipped alone.
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    // rootDir ends with a slash, e.g. "/sys/class/thermal/thermal_zone3/", so the
                    // file paths below end in "/type" and "/temp".
                    string thermalDir = rootDir + "thermal_zone" + i + "/";
                    if (Directory.Exists(thermalDir))
                    {
                        string[] thermalFiles = Directory.GetFiles(thermalDir);
                        string typeFilename = thermalFiles.FirstOrDefault(o => o.EndsWith("/type"));
                        string tempFilename = thermalFiles.FirstOrDefault(o => o.EndsWith("/temp"));
                        if (string.IsNullOrWhiteSpace(typeFilename) == false && string.IsNullOrWhiteSpace(tempFilename) == false)
                        {
                            string name = File.ReadAllText(typeFilename).Trim();
                            if (string.IsNullOrWhiteSpace(name) == false)
                            {
                                float? temp = GetThermalZoneTemperature(tempFilename);
                                if (temp != null)
                                {
                                    ThermalZonesInternal.Enqueue(new ThermalZone
                                    {
                                        Number = i,
                                        FilenameTemperature = tempFilename,
                                        Name = name,
                                        Temperature = temp.Value
                                    });
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }

        private static string GetThermalRootDir()
        {
            // Tried in order; the first path that exists and has at least one subdirectory wins.
            // If none qualifies, the result is null and Fill adds nothing.
            List<string> possibleRootDirs = new List<string>
            {
                "/sys/class/thermal/",
                "/sys/devices/virtual/thermal/",
            };

            string rootDir = null;
            foreach (string possRootDir in possibleRootDirs)
            {
                try
                {
                    if (Directory.Exists(possRootDir) && Directory.GetDirectories(possRootDir).Length > 0)
                    {
                        rootDir = possRootDir;
                        break;
                    }
                }
                catch (Exception)
                {

                }
            }

            return rootDir;
        }

        private static float? GetThermalZoneTemperature(string filenameTemperature)
        {
            float? temp = null;

            try
            {
                string tempFileContents = File.ReadAllText(filenameTemperature).Trim();
                if (string.IsNullOrWhiteSpace(tempFileContents) == false && float.TryParse(tempFileContents, out float thermalTempNum))
                {
                    // Values above 900 are read as millidegrees, e.g. 45000 becomes 45, while 38
                    // stays 38.
                    thermalTempNum = thermalTempNum > 900 ? thermalTempNum / 1000 : thermalTempNum;

                    // After scaling, only 1 to 100 inclusive is kept, so 950 (scaled to 0.95) or 0
                    // yields null.
                    if (thermalTempNum >= 1 && thermalTempNum <= 100)
                    {
                        temp = thermalTempNum;
                    }
                }
            }
            catch (Exception)
            {

            }

            return temp;
        }


        public async void Update(bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                UpdateInternal();
            }
            else
            {
                await Task.Run(() =>
                {
                    UpdateInternal();
                });
            }

            OnComplete?.Invoke();
        }

        private void UpdateInternal()
        {
            lock (this)
            {
                // A zone whose file can no longer be read or parsed keeps its last temperature
                // instead of being removed.
                foreach (ThermalZone thermalZone in ThermalZonesInternal)
                {
                    float? temp = GetThermalZoneTemperature(thermalZone.FilenameTemperature);
                    if (temp != null)
                    {
                        thermalZone.Temperature = temp.Value;
                    }
                }
            }
        }


        public AllThermalInformation GetAllThermalInformation()
        {
            AllThermalInformation info = null;
            lock (this)
            {
                // The copy is taken under the lock so no entry is half-updated by UpdateInternal.
                // Each zone is deep-copied, so later updates do not change the returned snapshot.
                info = new AllThermalInformation(ThermalZonesInternal);
            }
            return info;
        }


        public class AllThermalInformation
        {
            public List<ThermalInformation.ThermalZone> ThermalZones = new List<ThermalInformation.ThermalZone>();


            public AllThermalInformation(IEnumerable<ThermalInformation.ThermalZone> thermalZones)
            {
                foreach (var thermalZone in thermalZones.ToList())
                {
                    ThermalZones.Add(new ThermalInformation.ThermalZone(thermalZone));
                }
            }
        }

        public class ThermalZone
        {
            public int Number { get; set; }
            public string FilenameTemperature { get; set; }
            public string Name { get; set; }
            public float Temperature { get; set; }


            public ThermalZone() { }

            /// <summary>
            /// Copies each property by hand. A property added to the class but not copied here will
            /// be missing from every snapshot.
            /// </summary>
            public ThermalZone(ThermalZone thermalZone)
            {
                Number = thermalZone.Number;
                FilenameTemperature = thermalZone.FilenameTemperature;
                Name = thermalZone.Name;
                Temperature = thermalZone.Temperature;
            }
        }
    }
}
