// Stand-in for Mono.Android's Android.Telephony: the phone's radio and its SIMs, served from the
// "telephony" object of the device file. Reads that Android guards with READ_PHONE_STATE throw a
// Java.Lang.SecurityException unless the device file's "permissions" list grants it.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Telephony
{
    public enum PhoneType { None = 0, Gsm = 1, Cdma = 2, Sip = 3 }

    public enum NetworkType
    {
        Unknown = 0, Gprs = 1, Edge = 2, Umts = 3, Cdma = 4, Evdo0 = 5, EvdoA = 6, OneXrtt = 7, Hsdpa = 8, Hsupa = 9,
        Hspa = 10, Iden = 11, EvdoB = 12, Lte = 13, Ehrpd = 14, Hspap = 15, Gsm = 16, TdScdma = 17, Iwlan = 18, Nr = 20
    }

    public enum SimState
    {
        Unknown = 0, Absent = 1, PinRequired = 2, PukRequired = 3, NetworkLocked = 4, Ready = 5, NotReady = 6,
        PermDisabled = 7, CardIoError = 8, CardRestricted = 9
    }

    internal static class PhoneState
    {
        public static JObject Telephony => HostDevice.Token("telephony") as JObject ?? new JObject();
        public static List<JObject> Sims => HostDevice.List("telephony.sims").ToList();

        public static void Enforce(string call)
        {
            if (!HostDevice.IsGranted(Android.Manifest.Permission.ReadPhoneState))
            {
                throw new Java.Lang.SecurityException(call + ": Neither user nor current process has " + Android.Manifest.Permission.ReadPhoneState + ".");
            }
        }
    }

    public class TelephonyManager : Java.Lang.Object
    {
        public PhoneType PhoneType => (PhoneType)PhoneState.Telephony.Get<int>("phoneType");
        public NetworkType NetworkType => (NetworkType)PhoneState.Telephony.Get<int>("networkType");
        public string NetworkOperator => PhoneState.Telephony.Get("networkOperator", "");
        public string NetworkOperatorName => PhoneState.Telephony.Get("networkOperatorName", "");
        public string NetworkCountryIso => PhoneState.Telephony.Get("networkCountryIso", "");

        /// <summary>The number of SIM slots.</summary>
        public int PhoneCount => PhoneState.Sims.Count;

        public SimState GetSimState(int slotIndex) => Slot(slotIndex) is JObject sim ? (SimState)sim.Get<int>("state") : SimState.Unknown;

        public string Line1Number
        {
            // Only READ_PHONE_STATE is checked here, whereas Android also accepts
            // READ_PHONE_NUMBERS or READ_SMS for the line number.
            get { PhoneState.Enforce("getLine1Number"); return PhoneState.Telephony.Get<string>("line1Number"); }
        }

        public string VoiceMailNumber
        {
            get { PhoneState.Enforce("getVoiceMailNumber"); return PhoneState.Telephony.Get<string>("voiceMailNumber"); }
        }

        /// <summary>
        /// Granting READ_PHONE_STATE is enough for the IMEI and MEID here, whereas from Android 10
        /// apps without the privileged phone-state permission get a SecurityException even when
        /// they hold it.
        /// </summary>
        public string GetImei(int slotIndex)
        {
            PhoneState.Enforce("getImei");
            return Slot(slotIndex)?.Get<string>("imei");
        }

        public string GetMeid(int slotIndex)
        {
            PhoneState.Enforce("getMeid");
            return Slot(slotIndex)?.Get<string>("meid");
        }

        private static JObject Slot(int slotIndex)
        {
            var sims = PhoneState.Sims;
            return slotIndex >= 0 && slotIndex < sims.Count ? sims[slotIndex] : null;
        }
    }

    /// <summary>One active SIM subscription: a SIM of the device file in the ready state.</summary>
    public class SubscriptionInfo : Java.Lang.Object
    {
        private readonly JObject source;
        internal SubscriptionInfo(JObject source, int slotIndex) { this.source = source; SimSlotIndex = slotIndex; }
        public int SimSlotIndex { get; }
        /// <summary>
        /// Ids are fixed as slot plus one (slot 0 gives 1), whereas Android assigns subscription
        /// ids itself.
        /// </summary>
        public int SubscriptionId => SimSlotIndex + 1;
        public string CarrierName => source.Get<string>("carrierName");
        public string MccString => source.Get<string>("mcc");
        public string MncString => source.Get<string>("mnc");
        public string CountryIso => source.Get("countryIso", "");
    }

    public class SubscriptionManager : Java.Lang.Object
    {
        public static SubscriptionManager From(Context context) => context.GetSystemService(Context.TelephonySubscriptionService) as SubscriptionManager;

        public IList<SubscriptionInfo> ActiveSubscriptionInfoList
        {
            get
            {
                PhoneState.Enforce("getActiveSubscriptionInfoList");
                return PhoneState.Sims
                    .Select((sim, slot) => new { sim, slot })
                    .Where(o => o.sim.Get<int>("state") == (int)SimState.Ready)
                    .Select(o => new SubscriptionInfo(o.sim, o.slot))
                    .ToList();
            }
        }
    }
}
