/*
 * Maps CPU identification numbers (implementer code, part number and an optional variant) to a
 * model name and a maker name. A static constructor fills one shared list of CpuInfo entries once,
 * and GetImplementerName turns an implementer code into a maker name through a fixed switch.
 * GetCpuInfo filters that list by implementer and part, prefers an entry with the exact variant,
 * then falls back to a variant-less entry, then to a placeholder that carries only the
 * implementer. It returns a fresh copy with the caller's feature string attached. After
 * construction the shared list is only read.
 */
using System.Collections.Generic;
using System.Linq;

namespace SystemInformation.Utilities
{
    //
    // References:
    //   - https://en.wikipedia.org/wiki/List_of_ARM_microarchitectures
    //   - https://en.wikichip.org/wiki/arm/cortex-a7#CPUID
    //   - https://developer.arm.com/architectures/instruction-sets/feature-modifiers/arm-a-profile-architecture
    //   - Varoius other online docs and devices
    public class CpuUtilities
    {
        // Note, as of May 1, 2020 the data below is accurate to the best of my knowledge but not guaranteed to be complete.
        public class CpuInfo
        {
            /// <summary>
            /// Implementer code: the value GetImplementerName switches on and half of the lookup
            /// key used by GetCpuInfo.
            /// </summary>
            public int Implementer { get; }
            /// <summary>
            /// Part number within that implementer; the placeholder GetCpuInfo builds for an
            /// unmatched part carries 0 here.
            /// </summary>
            public int Part { get; }
            /// <summary>
            /// Null marks an entry that matches any variant as a fallback; a value marks an entry
            /// preferred only when the caller passes exactly that variant.
            /// </summary>
            public int? Variant { get; }
            /// <summary>
            /// Model text without the maker; empty on the placeholder built for a known implementer
            /// whose part is not in the table.
            /// </summary>
            public string ModelName { get; }
            /// <summary>
            /// Recomputed on every read from the implementer code; null for any code the switch in
            /// GetImplementerName does not list.
            /// </summary>
            public string ImplementerName => GetImplementerName(Implementer);
            /// <summary>
            /// Null when the maker is unknown, otherwise maker, a space, then model; for the
            /// placeholder with an empty model this leaves a trailing space after the maker name.
            /// </summary>
            public string FullName { get { return string.IsNullOrEmpty(ImplementerName) ? null : ImplementerName + " " + ModelName; } }
            /// <summary>
            /// The only settable member. GetCpuInfo sets it on a copy of the shared table entry.
            /// </summary>
            public string Features { get; set; }

            /// <summary>
            /// Stores the four identifying values as given with no range or null checks; Features
            /// stays null until a caller sets it.
            /// </summary>
            public CpuInfo (int implementer, int part, int? variant, string name)
            {
                Implementer = implementer;
                Part = part;
                Variant = variant;
                ModelName = name;
            }
        }

        /// <summary>
        /// Filled only by the static constructor and scanned in insertion order by GetCpuInfo, so
        /// where two entries share implementer, part and variant the earlier one wins.
        /// </summary>
        static List<CpuInfo> CpuInfos { get; } = new List<CpuInfo>();

        // Ref: https://en.wikichip.org/wiki/arm/cortex-a7#CPUID
        static CpuUtilities()
        {
            // Each entry is implementer, part, optional variant and model text. Most entries have
            // a null variant and so match any variant; each entry below with a variant sits beside
            // a null-variant entry for the same implementer and part, which catches every other
            // variant.
            CpuInfos.Add(new CpuInfo(0x41, 0x810, null, "810"));

            CpuInfos.Add(new CpuInfo(0x41, 0x920, null, "920"));
            CpuInfos.Add(new CpuInfo(0x41, 0x922, null, "922"));
            CpuInfos.Add(new CpuInfo(0x41, 0x926, null, "926"));

            CpuInfos.Add(new CpuInfo(0x41, 0x940, null, "940"));
            CpuInfos.Add(new CpuInfo(0x41, 0x946, null, "946"));

            CpuInfos.Add(new CpuInfo(0x41, 0x966, null, "966"));
            CpuInfos.Add(new CpuInfo(0x41, 0xA20, null, "1020"));
            CpuInfos.Add(new CpuInfo(0x41, 0xA22, null, "1022"));
            CpuInfos.Add(new CpuInfo(0x41, 0xA26, null, "1026"));

            // ARMv6
            CpuInfos.Add(new CpuInfo(0x41, 0xB02, null, "11 MPCore"));
            CpuInfos.Add(new CpuInfo(0x41, 0xB36, null, "1136"));
            CpuInfos.Add(new CpuInfo(0x41, 0xB56, null, "1156"));
            CpuInfos.Add(new CpuInfo(0x41, 0xB76, null, "1176"));

            // Ref: https://en.wikichip.org/wiki/arm/cortex-a7#CPUID
            CpuInfos.Add(new CpuInfo(0x41, 0xC05, null, "Cortex-A5"));
            // Part numbers within a group need not be in numeric order; lookup compares exact
            // values, so position matters only between duplicate keys.
            CpuInfos.Add(new CpuInfo(0x41, 0xC07, null, "Cortex-A7"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC08, null, "Cortex-A8"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC09, null, "Cortex-A9"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC0D, null, "Cortex-A12"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC0F, null, "Cortex-A15"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC0E, null, "Cortex-A17"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC14, null, "Cortex-R4"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC15, null, "Cortex-R5"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC17, null, "Cortex-R7"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC18, null, "Cortex-R8"));
            
            CpuInfos.Add(new CpuInfo(0x41, 0xC20, null, "Cortex-M0"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC21, null, "Cortex-M1"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC23, null, "Cortex-M3"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC24, null, "Cortex-M4"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC27, null, "Cortex-M7"));
            CpuInfos.Add(new CpuInfo(0x41, 0xC60, null, "Cortex-M0+"));

            // Ref: https://developer.arm.com/ip-products/processors/cortex-a/cortex-a55
            CpuInfos.Add(new CpuInfo(0x41, 0xD01, null, "Cortex-A32"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD02, null, "Cortex-A34"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD03, null, "Cortex-A53"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD04, null, "Cortex-A35"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD05, null, "Cortex-A55"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD06, null, "Cortex-A65"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD07, null, "Cortex-A57"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD08, null, "Cortex-A72"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD09, null, "Cortex-A73"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD0A, null, "Cortex-A75"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD0B, null, "Cortex-A76"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD0C, null, "Neoverse N1"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD0D, null, "Cortex-A77"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD0E, null, "Cortex-A76AE"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD13, null, "Cortex-R52"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD20, null, "Cortex-M23"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD21, null, "Cortex-M33"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD22, null, "Cortex-M55"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD40, null, "Cortex-Zeus"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD41, null, "Cortex-A78"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD43, null, "Cortex-A65AE"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD44, null, "Cortex-X1"));
            CpuInfos.Add(new CpuInfo(0x41, 0xD4A, null, "Neoverse E1"));

            // Ref: https://cateee.net/lkddb/web-lkddb/ARM64.html
            CpuInfos.Add(new CpuInfo(0x42, 0x00F, null, "Brahma B15"));
            CpuInfos.Add(new CpuInfo(0x42, 0x100, null, "Brahma B53"));
            CpuInfos.Add(new CpuInfo(0x42, 0x516, null, "Vulcan/Thunderx2t99p1"));

            CpuInfos.Add(new CpuInfo(0x43, 0x0A0, null, "ThunderX"));
            // Chosen only for variant 0; for a null variant or any other value, GetCpuInfo lands
            // on the next, variant-less entry for the same part.
            CpuInfos.Add(new CpuInfo(0x43, 0x0A1, 0x0, "ThunderX T88P1"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0A1, null, "ThunderX T88"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0A2, null, "ThunderX T81"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0A3, null, "ThunderX T83"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0AF, null, "ThunderX2 T99"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0B0, null, "Octeon TX2"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0B1, null, "Octeon TX2 T98"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0B2, null, "Octeon TX2 T96"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0B3, null, "Octeon TX2 F95"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0B4, null, "Octeon TX2 F95N"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0B5, null, "Octeon TX2 F95MM"));
            CpuInfos.Add(new CpuInfo(0x43, 0x0B8, null, "ThunderX3 T110"));

            CpuInfos.Add(new CpuInfo(0x44, 0xA10, null, "SA110"));
            CpuInfos.Add(new CpuInfo(0x44, 0xA11, null, "SA1100"));

            CpuInfos.Add(new CpuInfo(0x46, 0x001, null, "A64FX"));

            CpuInfos.Add(new CpuInfo(0x48, 0xD01, null, "TSV110"));
            
            CpuInfos.Add(new CpuInfo(0x4E, 0x000, null, "Denver 1"));
            CpuInfos.Add(new CpuInfo(0x4E, 0x003, null, "Denver 2"));
            CpuInfos.Add(new CpuInfo(0x4E, 0x004, null, "Carmel"));

            CpuInfos.Add(new CpuInfo(0x50, 0x000, null, "X-Gene 1"));

            CpuInfos.Add(new CpuInfo(0x51, 0x00F, null, "Scorpion"));
            // Same model text as the line above under another part number; several models here are
            // listed under more than one part.
            CpuInfos.Add(new CpuInfo(0x51, 0x02D, null, "Scorpion")); // Snapdragon S2/3
            CpuInfos.Add(new CpuInfo(0x51, 0x04D, null, "Krait"));
            CpuInfos.Add(new CpuInfo(0x51, 0x06F, null, "Krait"));
            CpuInfos.Add(new CpuInfo(0x51, 0x201, null, "Kryo Silver"));
            CpuInfos.Add(new CpuInfo(0x51, 0x205, null, "Kryo Gold"));
            CpuInfos.Add(new CpuInfo(0x51, 0x211, null, "Kryo Silver"));
            CpuInfos.Add(new CpuInfo(0x51, 0x800, null, "Kryo 260/280 Gold (Cortex-A73)"));
            CpuInfos.Add(new CpuInfo(0x51, 0x801, null, "Kryo 260/280 Silver (Cortex-A53)"));
            CpuInfos.Add(new CpuInfo(0x51, 0x802, null, "Kryo 385 Gold"));
            CpuInfos.Add(new CpuInfo(0x51, 0x803, null, "Kryo 385 Silver"));
            CpuInfos.Add(new CpuInfo(0x51, 0x804, null, "Kryo 485 Gold"));
            CpuInfos.Add(new CpuInfo(0x51, 0x805, null, "Kryo 585"));
            CpuInfos.Add(new CpuInfo(0x51, 0xC00, null, "Falkor"));
            CpuInfos.Add(new CpuInfo(0x51, 0xC01, null, "Saphira"));

            CpuInfos.Add(new CpuInfo(0x53, 0x001, null, "Exynos-M1"));
            // Picked for variant 4; implementer 0x53, part 0x001 with any other variant, or none,
            // resolves to the variant-less entry above.
            CpuInfos.Add(new CpuInfo(0x53, 0x001, 0x4, "Exynos-M2"));
            CpuInfos.Add(new CpuInfo(0x53, 0x002, null, "Exynos-M3"));
            // Same model text as the variant-less line above, so variant 1 and the fallback both
            // yield the same name for this part.
            CpuInfos.Add(new CpuInfo(0x53, 0x002, 0x1, "Exynos-M3"));

            CpuInfos.Add(new CpuInfo(0x54, 0x925, null, "TI925"));
            
            CpuInfos.Add(new CpuInfo(0x56, 0x131, null, "Feroceon 88FR131"));
            CpuInfos.Add(new CpuInfo(0x56, 0x581, null, "PJ4/PJ4B"));
            CpuInfos.Add(new CpuInfo(0x56, 0x584, null, "PJ4/PJ4B"));

            CpuInfos.Add(new CpuInfo(0x61, 0x000, null, "Swift"));
            CpuInfos.Add(new CpuInfo(0x61, 0x001, null, "A7 (Cyclone)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x002, null, "A8 (Typhoon)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x003, null, "A8 (Typhoon/Capri)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x004, null, "A9 (Twister)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x005, null, "A9 (Twister/Elba/Malta)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x006, null, "A10 (Hurricane)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x007, null, "A10 (Hurricane/Myst)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x008, null, "A11 (Monsoon)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x009, null, "A11 (Mistral)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x00B, null, "A12 (Vortex)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x00C, null, "A12 (Tempest)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x00F, null, "S4 (Tempest M9)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x010, null, "A12 (Vortex Aruba)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x011, null, "A12 (Tempest Aruba)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x012, null, "A13 (Lightning)"));
            CpuInfos.Add(new CpuInfo(0x61, 0x013, null, "A13 (Thunder)"));
            // Uses implementer code 0x67, which GetImplementerName maps to the same maker name as
            // 0x61.
            CpuInfos.Add(new CpuInfo(0x67, 0x072, null, "A8 (Typhoon)"));

            CpuInfos.Add(new CpuInfo(0x66, 0x526, null, "FA526"));
            CpuInfos.Add(new CpuInfo(0x66, 0x626, null, "FA626"));

            CpuInfos.Add(new CpuInfo(0x68, 0x000, null, "Phecda"));

            CpuInfos.Add(new CpuInfo(0x69, 0x001, null, "3735d"));
            CpuInfos.Add(new CpuInfo(0x69, 0x200, null, "I80200"));
            CpuInfos.Add(new CpuInfo(0x69, 0x210, null, "PXA250A"));
            CpuInfos.Add(new CpuInfo(0x69, 0x212, null, "PXA210A"));
            CpuInfos.Add(new CpuInfo(0x69, 0x242, null, "I80321-400"));
            CpuInfos.Add(new CpuInfo(0x69, 0x243, null, "I80321-600"));
            CpuInfos.Add(new CpuInfo(0x69, 0x290, null, "PXA250B/PXA26x"));
            CpuInfos.Add(new CpuInfo(0x69, 0x292, null, "PXA210B"));
            CpuInfos.Add(new CpuInfo(0x69, 0x2C2, null, "I80321-400-B0"));
            CpuInfos.Add(new CpuInfo(0x69, 0x2C3, null, "I80321-600-B0"));
            CpuInfos.Add(new CpuInfo(0x69, 0x2D0, null, "PXA250C/PXA255/PXA26x"));
            CpuInfos.Add(new CpuInfo(0x69, 0x2D2, null, "PXA210C"));
            CpuInfos.Add(new CpuInfo(0x69, 0x411, null, "PXA27x"));
            CpuInfos.Add(new CpuInfo(0x69, 0x41C, null, "IPX425-533"));
            CpuInfos.Add(new CpuInfo(0x69, 0x41D, null, "IPX425-400"));
            CpuInfos.Add(new CpuInfo(0x69, 0x41F, null, "IPX425-266"));
            CpuInfos.Add(new CpuInfo(0x69, 0x682, null, "PXA32x"));
            CpuInfos.Add(new CpuInfo(0x69, 0x683, null, "PXA930/PXA935"));
            CpuInfos.Add(new CpuInfo(0x69, 0x688, null, "PXA30x"));
            CpuInfos.Add(new CpuInfo(0x69, 0x689, null, "PXA31x"));
            CpuInfos.Add(new CpuInfo(0x69, 0xB11, null, "SA1110"));
            CpuInfos.Add(new CpuInfo(0x69, 0xC12, null, "IPX1200"));
        }

        /// <summary>
        /// Returns null, not an empty string, for codes outside the switch; GetCpuInfo uses this to
        /// choose between a placeholder and a null result. Codes 0x49 and 0x4D have names but no
        /// table entries, so they only ever yield the placeholder.
        /// </summary>
        static string GetImplementerName(int implementer)
        {
            // Stays null when no case matches, since the switch has no default branch.
            string implementerName = null;

            switch (implementer)
            {
                case 0x41: implementerName = "ARM"; break;
                case 0x42: implementerName = "Broadcom"; break;
                case 0x43: implementerName = "Cavium"; break;
                case 0x44: implementerName = "DEC"; break;
                case 0x46: implementerName = "Fujitsu"; break;
                case 0x48: implementerName = "HiSilicon"; break;
                case 0x49: implementerName = "Infineon"; break;
                case 0x4D: implementerName = "Motorola"; break;
                case 0x4E: implementerName = "NVIDIA"; break;
                case 0x50: implementerName = "APM"; break;
                case 0x51: implementerName = "Qualcomm"; break;
                case 0x53: implementerName = "Samsung"; break;
                case 0x54: implementerName = "Texas Instruments"; break;
                case 0x56: implementerName = "Marvell"; break;
                // Two implementer codes share one maker name by falling through to the same
                // assignment.
                case 0x61:
                case 0x67: implementerName = "Apple"; break;
                case 0x66: implementerName = "Faraday"; break;
                case 0x68: implementerName = "HXT"; break;
                case 0x69: implementerName = "Intel"; break;
            }
            return implementerName;
        }

        /// <summary>
        /// On ARM64 devices /proc/cpuinfo does not provide chipset or CPU details and must be inferred from "CPU part" and related values.
        /// </summary>
        /// <param name="implementer">Example: "0x41"</param>
        /// <param name="part">Example: "0xd03"</param>
        /// <param name="variant">Example: "0x4"</param>
        public static CpuInfo GetCpuInfo(int implementer, int part, int? variant, string features)
        {
            // Deferred query: it is not run here but is re-evaluated by each FirstOrDefault below,
            // each time scanning the whole list.
            var matches = CpuInfos.Where(o => o.Implementer == implementer && o.Part == part);

            //
            // If a variant number is given, try to match that, otherwise try to
            // match implementer and part only
            CpuInfo cpuInfo = matches.FirstOrDefault(o => o.Variant == variant);
            // Reached when no entry has the exact variant. When the caller's variant is null, the
            // first search already looked for null-variant entries, so this one finds nothing new.
            // It matters when a concrete variant was given: for 0x53, 0x001 with variant 7 there
            // is no variant-7 entry, so the lookup lands on the variant-less one.
            if (cpuInfo == null)
            {
                cpuInfo = matches.FirstOrDefault(o => o.Variant == null);
            }

            if (cpuInfo == null && !string.IsNullOrEmpty(GetImplementerName(implementer)))
            {   // At least let the caller know the implementer even if we couldn't match the rest.
                // Placeholder with part 0 and an empty model, so FullName becomes the maker name
                // plus a space. An implementer the switch does not know gets no placeholder,
                // leaving the result null.
                cpuInfo = new CpuInfo(implementer, 0, null, "");
            }

            if (cpuInfo != null)
            {
                // A copy, so the shared table entry keeps no caller's features.
                cpuInfo = new CpuInfo(cpuInfo.Implementer, cpuInfo.Part, cpuInfo.Variant, cpuInfo.ModelName) { Features = features };
            }

            // Null only when the implementer code is not in GetImplementerName. Otherwise this is
            // a new object on each call, never a list entry, so callers may change Features
            // without affecting later lookups.
            return cpuInfo;
        }
    }
}
