/*
 * Gathers CPU details on Android from sysfs under /sys/devices/system/cpu and from /proc/cpuinfo,
 * and hands out copied snapshots of them. Loading first lists the cores, then the frequency
 * policies, linking each policy to the cores it names, and then reads current frequencies. That
 * order matters because a policy can only attach to a core that is already queued. Later updates
 * change only current frequencies, in place on the same objects, while GetAllCpuInformation
 * deep-copies the three queues for callers. File read errors are swallowed, so a missing or
 * unreadable entry leaves a null value or a shorter list.
 */
using Android.Hardware;
using Android.OS;
using AndroidUtilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Serialization;
using NorvoNex.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SystemInformation.DataProvider
{
    public class CpuInformation
    {
        #region Members

        /// <summary>
        /// Per-core entries, added by FillCpus in index order and then changed in place by
        /// UpdateInternal.
        /// </summary>
        private ConcurrentQueue<CpuState> CpuStatesInternal { get; } = new ConcurrentQueue<CpuState>();
        /// <summary>
        /// One entry per policy directory found; each object is also shared as the Policy of every
        /// core it lists.
        /// </summary>
        private ConcurrentQueue<PolicyState> PolicyStatesInternal { get; } = new ConcurrentQueue<PolicyState>();
        /// <summary>
        /// One entry per distinct model name, with how many processor blocks reported it.
        /// </summary>
        private ConcurrentQueue<CpuModel> CpuModelsInternal { get; } = new ConcurrentQueue<CpuModel>();

        #endregion Members

        public CpuInformation()
        {

        }

        /// <summary>
        /// Runs the full load inline or on the thread pool, then calls OnComplete either way. As
        /// async void, a non-blocking call returns before loading ends, so OnComplete is the only
        /// completion signal. Call it once: the queues are never cleared, so another call appends a
        /// second full set.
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

        /// <summary>
        /// FillPolicies links policies to cores already in CpuStatesInternal, so FillCpus must run
        /// first; UpdateInternal then fills current frequencies for both.
        /// </summary>
        private void Fill()
        {
            FillCpus();

            FillPolicies();

            UpdateInternal();
        }

        /// <summary>
        /// Refreshes only current frequencies; the cores, policies and min/max values stay as
        /// loaded. With blockThread false the task is not awaited, so the caller cannot tell when
        /// new values land.
        /// </summary>
        public void Update(bool blockThread)
        {
            if (blockThread)
            {
                UpdateInternal();
            }
            else Task.Run(() => UpdateInternal());
        }

        /// <summary>
        /// The lock keeps overlapping updates, such as one inline and one on the pool, from
        /// interleaving their writes. A failed read leaves the previous value in place.
        /// </summary>
        private void UpdateInternal()
        {
            lock (this)
            {
                foreach (var cpuState in CpuStatesInternal)
                {
                    var currentFreq = ReadCurrentCpuFrequencyByCpu(cpuState.Index);
                    if (currentFreq != null) cpuState.CurrentFrequency = currentFreq.Value;
                }

                foreach (var policyState in PolicyStatesInternal)
                {
                    var currentFreq = ReadCurrentCpuFrequencyByPolicy(policyState.Index);
                    if (currentFreq != null) policyState.CurrentFrequency = currentFreq.Value;
                }
            }
        }

        #region Software

        public AllCpuInformation GetAllCpuInformation()
        {
            return new AllCpuInformation(CpuStatesInternal, PolicyStatesInternal, CpuModelsInternal);
        }

        /// <summary>
        /// Probes policy0, policy1 and so on, stopping only after 16 indices in a row are missing,
        /// so gaps in numbering are tolerated. Example: with policy0 and policy4 present, 0 hits, 1
        /// to 3 miss, 4 hits, then 5 to 20 miss and the loop ends.
        /// </summary>
        private void FillPolicies()
        {
            try
            {
                if (Directory.Exists("/sys/devices/system/cpu/"))
                {
                    var counter = 0;
                    var probesLeft = 16;
                    while (--probesLeft >= 0)
                    {
                        if (Directory.Exists("/sys/devices/system/cpu/cpufreq/policy%index%/".Replace("%index%", counter.ToString())))
                        {
                            var affectedCpus = ReadAffectedCpusByPolicy(counter);

                            var policyState = new PolicyState()
                            {
                                Index = counter,
                                Cpus = affectedCpus,
                                MinimumFrequency = ReadMinimumCpuFrequencyByPolicy(counter),
                                MaximumFrequency = ReadMaximumCpuFrequencyByPolicy(counter)
                            };

                            // Each listed core gets this same object as its Policy, so its
                            // frequency getters start reporting the policy's values; unlisted
                            // cores keep Policy null.
                            CpuStatesInternal.Where(o => affectedCpus.Contains(o.Index)).ToList().ForEach(o => { o.Policy = policyState; });

                            PolicyStatesInternal.Enqueue(policyState);
                            // Restarts the 16-miss window from the policy just found.
                            probesLeft = 16;
                        }
                        counter++;
                    }
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Core numbering must be contiguous: the loop stops at the first missing cpuN directory,
        /// so cpu0 to cpu7 give indices 0 to 7. Models from /proc/cpuinfo are read even when the
        /// sysfs walk fails.
        /// </summary>
        private void FillCpus()
        {
            try
            {
                if (Directory.Exists("/sys/devices/system/cpu/"))
                {
                    var counter = 0;
                    while (true)
                    {
                        if (!Directory.Exists("/sys/devices/system/cpu/cpu%index%/".Replace("%index%", counter.ToString()))) break;
                        var cpuState = new CpuState()
                        {
                            Index = counter,
                            MinimumFrequency = ReadMinimumCpuFrequencyByCpu(counter),
                            MaximumFrequency = ReadMaximumCpuFrequencyByCpu(counter),
                        };
                        CpuStatesInternal.Enqueue(cpuState);
                        counter++;
                    }
                }
            }
            catch (Exception) { }

            var cpuModels = ReadCpuModels();
            if (cpuModels?.Count >= 1)
            {
                // A null FullName is grouped as an empty name. Eight blocks split four and four
                // between two names become two models with Count 4; Features come from the first
                // block of each group, trimmed.
                var modelGroups = cpuModels.GroupBy(o => o.FullName ?? "").Select(o => new { Name = o.Key, Count = o.Count(), Features = o.First().Features?.Trim() });
                foreach (var group in modelGroups)
                {
                    CpuModelsInternal.Enqueue(new CpuModel()
                    {
                        Name = group.Name,
                        Features = group.Features,
                        Count = group.Count
                    });
                }
            }
        }
        /// <summary>
        /// Tries the files in order and returns the first value that both reads and parses as a
        /// float; missing files or non-numeric text fall through, and null comes back when none
        /// succeed. The number is taken as the file holds it, with no unit conversion.
        /// </summary>
        private static float? ReadCpuFrequency(string dir, string[] filesToTry)
        {
            float? result = null;
            foreach (var file in filesToTry)
            {
                try
                {
                    var strValue = File.ReadAllText(dir + file).Trim();
                    if (float.TryParse(strValue, out var parsedOutput))
                    {
                        result = parsedOutput;
                        break;
                    }
                }
                catch (Exception) { }
            }
            return result;
        }

        private static float? ReadCurrentCpuFrequencyByCpu(int cpuIndex)
        {
            var dir = "/sys/devices/system/cpu/cpu%index%/cpufreq/".Replace("%index%", cpuIndex.ToString());
            // The scaling file is preferred; the cpuinfo file is read only when the first is
            // missing or does not parse. The other readers follow the same order.
            var filesToTest = new string[]
            {
                "scaling_cur_freq",
                "cpuinfo_cur_freq",
            };
            return ReadCpuFrequency(dir, filesToTest);
        }

        private static float? ReadMinimumCpuFrequencyByCpu(int cpuIndex)
        {
            var dir = "/sys/devices/system/cpu/cpu%index%/cpufreq/".Replace("%index%", cpuIndex.ToString());
            var filesToTest = new string[]
            {
                "scaling_min_freq",
                "cpuinfo_min_freq",
            };
            return ReadCpuFrequency(dir, filesToTest);
        }

        private static float? ReadMaximumCpuFrequencyByCpu(int cpuIndex)
        {
            var dir = "/sys/devices/system/cpu/cpu%index%/cpufreq/".Replace("%index%", cpuIndex.ToString());
            var filesToTest = new string[]
            {
                "scaling_max_freq",
                "cpuinfo_max_freq",
            };
            return ReadCpuFrequency(dir, filesToTest);
        }

        private static float? ReadCurrentCpuFrequencyByPolicy(int policyIndex)
        {
            var dir = "/sys/devices/system/cpu/cpufreq/policy%index%/".Replace("%index%", policyIndex.ToString());
            var filesToTest = new string[]
            {
                "scaling_cur_freq",
                "cpuinfo_cur_freq",
            };
            return ReadCpuFrequency(dir, filesToTest);
        }

        private static float? ReadMinimumCpuFrequencyByPolicy(int policyIndex)
        {
            var dir = "/sys/devices/system/cpu/cpufreq/policy%index%/".Replace("%index%", policyIndex.ToString());
            var filesToTest = new string[]
            {
                "scaling_min_freq",
                "cpuinfo_min_freq",
            };
            return ReadCpuFrequency(dir, filesToTest);
        }

        private static float? ReadMaximumCpuFrequencyByPolicy(int policyIndex)
        {
            var dir = "/sys/devices/system/cpu/cpufreq/policy%index%/".Replace("%index%", policyIndex.ToString());
            var filesToTest = new string[]
            {
                "scaling_max_freq",
                "cpuinfo_max_freq",
            };
            return ReadCpuFrequency(dir, filesToTest);
        }

        /// <summary>
        /// Prefers affected_cpus and falls back to related_cpus only when the first is missing,
        /// unreadable or blank. Text such as "0 1 2 3" becomes [0, 1, 2, 3]; pieces for which
        /// ToType(-1) gives a negative value are dropped. When neither file yields text the list is
        /// empty and no core links to the policy.
        /// </summary>
        private static List<int> ReadAffectedCpusByPolicy(int policyIndex)
        {
            var result = new List<int>();

            var dir = "/sys/devices/system/cpu/cpufreq/policy%index%/".Replace("%index%", policyIndex.ToString());
            var filesToTest = new string[]
            {
                "affected_cpus",
                "related_cpus",
            };
            foreach (var file in filesToTest)
            {
                try
                {
                    var strValue = File.ReadAllText(dir + file).Trim();
                    if (!string.IsNullOrWhiteSpace(strValue))
                    {
                        result = strValue.Split(' ', ',', ';', ':').Select(o => o.ToType(-1)).Where(o => o >= 0).ToList();
                        break;
                    }
                }
                catch (Exception) { }
            }
            return result;
        }

        #endregion Software

        public class CpuModel
        {

            public string Name { get; set; }

            public string Features { get; set; }

            public int Count { get; set; }

            public CpuModel()
            {

            }

            public CpuModel(CpuModel cpuModel)
            {
                Count = cpuModel.Count;
                Name = cpuModel.Name;
                Features = cpuModel.Features;
            }
        }


        /// <summary>
        /// Parses /proc/cpuinfo into one CpuInfo per processor block. The text is lower-cased
        /// first, which is why the keys below are matched in lower case. Implementer, part and
        /// variant are read as hex: "0x41" gives 65 and "0xd05" gives 3333. Only a block with both
        /// implementer and part is looked up, and a failed file read gives an empty list.
        /// </summary>
        private static List<Utilities.CpuUtilities.CpuInfo> ReadCpuModels()
        {
            var result = new List<Utilities.CpuUtilities.CpuInfo>();

            string[] cpuChunks = null;
            try
            {
                cpuChunks = File.ReadAllText("/proc/cpuinfo").Trim().ToLower().Split(new[] { "\n\n", "\r\n", "\n\r", "\r\r", }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception) { }

            if (cpuChunks != null)
                foreach (var cpuChunk in cpuChunks)
                {
                    var cpuChunkLines = cpuChunk.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                    int? cpuImplementer = null;
                    int? cpuPart = null;
                    int? cpuVariant = null;
                    string cpuFeatures = null;

                    foreach (var line in cpuChunkLines)
                    {
                        // Only a line that splits into exactly two non-empty parts is used, so a
                        // value that itself contains a colon is skipped.
                        var splitLine = line.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splitLine.Length == 2)
                        {
                            // Text that is not valid hex throws and is caught here, leaving that
                            // field null while the rest of the block is still read.
                            try
                            {
                                switch (splitLine[0].Trim())
                                {
                                    case "cpu implementer":
                                        cpuImplementer = Convert.ToInt32(splitLine[1].Trim(), 16);
                                        break;
                                    case "cpu part":
                                        cpuPart = Convert.ToInt32(splitLine[1].Trim(), 16);
                                        break;
                                    case "cpu variant":
                                        cpuVariant = Convert.ToInt32(splitLine[1].Trim(), 16);
                                        break;
                                    case "features":
                                        cpuFeatures = splitLine[1].Trim();
                                        break;
                                    default: break;
                                }
                            }
                            catch (Exception) { }
                        }
                    }

                    if (cpuImplementer != null && cpuPart != null)
                    {
                        var cpu = Utilities.CpuUtilities.GetCpuInfo(cpuImplementer.Value, cpuPart.Value, cpuVariant, cpuFeatures);
                        if (cpu != null) result.Add(cpu);
                    }
                }

            return result;
        }

        /// <summary>
        /// State of one core; when a Policy is attached, its values take precedence over the core's
        /// own.
        /// </summary>
        public class CpuState
        {
            private float? _currentFrequency { get; set; }

            private float? _minimumFrequency { get; set; }

            private float? _maximumFrequency { get; set; }

            public int Index { get; set; }


            public PolicyState Policy { get; set; }


            public CpuState()
            {

            }

            /// <summary>
            /// Copies the policy as a new object, so in a snapshot each core's Policy is separate
            /// from the entries in PolicyStates.
            /// </summary>
            public CpuState(CpuState cpuState)
            {
                _currentFrequency = cpuState._currentFrequency;
                _minimumFrequency = cpuState._minimumFrequency;
                _maximumFrequency = cpuState._maximumFrequency;
                Index = cpuState.Index;
                Policy = cpuState.Policy != null ? new PolicyState(cpuState.Policy) : null;
            }

            /// <summary>
            /// Returns the policy's value when a policy is attached and that value is non-null,
            /// otherwise the core's own; the setter always writes the core's own field. Example:
            /// policy 1800000 and own 1200000 read as 1800000, and a null policy value reads
            /// 1200000.
            /// </summary>
            public float? CurrentFrequency { get => Policy?.CurrentFrequency ?? _currentFrequency; set => _currentFrequency = value; }

            public float? MinimumFrequency { get => Policy?.MinimumFrequency ?? _minimumFrequency; set => _minimumFrequency = value; }

            public float? MaximumFrequency { get => Policy?.MaximumFrequency ?? _maximumFrequency; set => _maximumFrequency = value; }
        }

        public class PolicyState
        {
            public int Index { get; set; }

            public float? CurrentFrequency { get; set; }

            public float? MinimumFrequency { get; set; }

            public float? MaximumFrequency { get; set; }

            public List<int> Cpus = new List<int>();

            public PolicyState()
            {

            }

            /// <summary>
            /// Cpus goes into a new list, so a snapshot does not share the live list.
            /// </summary>
            public PolicyState(PolicyState policyState)
            {
                Index = policyState.Index;
                Cpus = policyState.Cpus != null ? new List<int>(policyState.Cpus) : null;
                CurrentFrequency = policyState.CurrentFrequency;
                MinimumFrequency = policyState.MinimumFrequency;
                MaximumFrequency = policyState.MaximumFrequency;
            }
        }

        /// <summary>
        /// Snapshot built from ToList copies of each queue, with every element passed through its
        /// copy constructor.
        /// </summary>
        public class AllCpuInformation
        {
            public List<CpuState> CpuStates { get; } = new();
            public List<PolicyState> PolicyStates { get; } = new();
            public List<CpuModel> CpuModels { get; } = new();

            public AllCpuInformation(ConcurrentQueue<CpuState> cpuStatesInternal, ConcurrentQueue<PolicyState> policyStatesInternal, ConcurrentQueue<CpuModel> cpuModelsInternal)
            {
                foreach (var cpuState in cpuStatesInternal.ToList())
                {
                    CpuStates.Add(new CpuState(cpuState));
                }

                foreach (var policyState in policyStatesInternal.ToList())
                {
                    PolicyStates.Add(new PolicyState(policyState));
                }

                foreach (var cpuModel in cpuModelsInternal.ToList())
                {
                    CpuModels.Add(new CpuModel(cpuModel));
                }
            }
        }
    }
}
