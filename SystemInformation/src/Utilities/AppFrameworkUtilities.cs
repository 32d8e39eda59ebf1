/*
 * Maps a Java-style package or class name, a native library file name, or a file path to one
 * AppFramework value, and maps that value to a sorted list of AppFrameworkType categories.
 * GetAppFrameworkByEntityName tests the name against a fixed sequence of namespace fragments and
 * library names and returns on the first hit. GetAppFrameworkByFile does the same for two path
 * patterns. Both fall back to AppFramework.Unknown, which GetAppFrameworkTypes turns into an empty
 * list. The three methods are static and share no state, so either lookup's result can go straight
 * into GetAppFrameworkTypes, and calls need no particular order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SystemInformation.Types;

namespace SystemInformation.Utilities
{
    /// <summary>
    /// Holds only static lookup methods and no fields, so nothing is cached or shared between
    /// calls, and concurrent calls cannot interfere with each other.
    /// </summary>
    public class AppFrameworkUtilities
    {
        /// <summary>
        /// Runs a chain of independent if-tests from top to bottom and returns the framework of the
        /// first test that matches, so the order of the tests decides the result whenever a name
        /// could satisfy more than one of them. Nothing is trimmed or normalised first. An empty
        /// string matches none of the fragments or exact names and yields Unknown. A null argument
        /// makes the first IndexOf call throw a NullReferenceException, because the method is
        /// called on the argument itself.
        /// </summary>
        public static AppFramework GetAppFrameworkByEntityName(string entityName)
        {
            // Every fragment test uses IndexOf with an invariant-culture, case-insensitive
            // comparison, and any index of zero or more counts as a hit. The fragment can
            // therefore sit anywhere in the name, not only at its start. Example:
            // "Com.AppLovin.sdk.AppLovinSdk" gives index 0 and "x.com.applovin.y" gives index 2;
            // both return AppLovin.
            if (entityName.IndexOf("com.applovin", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AppLovin;
            }
            if (entityName.IndexOf("com.chartboost", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Chartboost;
            }
            // This Google ads fragment and the Google analytics and games fragments tested further
            // down first differ right after "gms.a" / "gms.g". None contains another, so their
            // relative order does not change which value a Google Play services name receives.
            if (entityName.IndexOf("com.google.android.gms.ads", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.GoogleMobileAds;
            }
            if (entityName.IndexOf("com.inmobi", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.InMobi;
            }
            if (entityName.IndexOf("com.mopub", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.MoPub;
            }
            // The enum value returned here has a different name from the matched namespace; the
            // mapping is kept exactly as written in this test.
            if (entityName.IndexOf("com.nextapps", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.NextAppsMetaps;
            }
            if (entityName.IndexOf("com.tapjoy", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.TapJoy;
            }
            if (entityName.IndexOf("com.tnkfactory", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.TnkFactory;
            }
            // The fragment includes the ".ads" segment, so a name under "com.unity3d" without that
            // segment, such as "com.unity3d.player.UnityPlayer", does not match here. It goes on
            // to the later tests and, unless another one hits, ends as Unknown.
            if (entityName.IndexOf("com.unity3d.ads", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.UnityAds;
            }
            if (entityName.IndexOf("com.valuepotion", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Valuepotion;
            }
            if (entityName.IndexOf("com.kahuna", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Kahuna;
            }
            // The trailing dot means the fragment only matches when another segment follows.
            // "com.heyzap.sdk.ads" matches, but the bare string "com.heyzap" does not, because it
            // lacks the final dot.
            if (entityName.IndexOf("com.heyzap.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.HeyZap;
            }
            // This test combines two kinds of match. The namespace part is a substring test like
            // the others. The native library part uses Equals, so the whole name must be exactly
            // that file name, ignoring case. "LIBADCOLONY.SO" matches, but
            // "lib/armeabi-v7a/libadcolony.so" fails both parts and continues down the chain.
            if (
                entityName.IndexOf("com.jirbo.adcolony", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                entityName.Equals("libadcolony.so", StringComparison.InvariantCultureIgnoreCase)
            )
            {
                return AppFramework.AdColony;
            }
            if (entityName.IndexOf("com.vungle", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Vungle;
            }
            if (entityName.IndexOf("com.fyber", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Fyber;
            }
            if (entityName.IndexOf("com.hyprmx", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.HyprMx;
            }
            // This matches the billing interface namespace rather than a vendor package. Any class
            // name under it, for example "com.android.vending.billing.IInAppBillingService", is
            // classed as GoogleIAB.
            if (entityName.IndexOf("com.android.vending.billing", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.GoogleIAB;
            }
            if (entityName.IndexOf("net.hockeyapp", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.HockeyApp;
            }
            // No trailing dot, so any name containing this fragment is classed as Facebook,
            // including longer segments that start with it. This is the only test for that root,
            // so every Facebook sub-package lands here.
            if (entityName.IndexOf("com.facebook", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Facebook;
            }
            if (entityName.IndexOf("com.flurry", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Flurry;
            }
            // Two separate fragments lead to the same value. The first is the Play services
            // analytics namespace and the second the standalone analytics namespace. Either one
            // alone is enough.
            if (entityName.IndexOf("com.google.android.gms.analytics", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                entityName.IndexOf("com.google.analytics", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.GoogleAnalytics;
            }
            // Only the games sub-namespace of Play services is recognised here. Other
            // "com.google.android.gms" sub-packages that reach this point match none of the Google
            // fragments and end as Unknown.
            if (entityName.IndexOf("com.google.android.gms.games", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.GooglePlayServices;
            }
            if (entityName.IndexOf("com.google.firebase", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.GoogleFirebase;
            }
            if (entityName.IndexOf("com.helpshift", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Helpshift;
            }
            // The Twitter, Fabric and Crashlytics tests follow one another. A name is classed by
            // whichever of their fragments appears first in this order:
            // "io.fabric.sdk.android.Fabric" returns Fabric, and
            // "com.crashlytics.android.Crashlytics" reaches the next test and returns Crashlytics.
            if (entityName.IndexOf("com.twitter", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Twitter;
            }
            if (entityName.IndexOf("io.fabric", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Fabric;
            }
            // Four alternatives map to Crashlytics: one namespace substring test and three exact
            // native library names. The three library names are compared whole with Equals, so a
            // path such as "lib/x86/libcrashlytics.so" does not satisfy them.
            if (
                entityName.IndexOf("com.crashlytics", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                entityName.Equals("libcrashlytics.so", StringComparison.InvariantCultureIgnoreCase) ||
                entityName.Equals("libcrashlytics-envelope.so", StringComparison.InvariantCultureIgnoreCase) ||
                entityName.Equals("libunwind-crashlytics.so", StringComparison.InvariantCultureIgnoreCase)
            )
            {
                return AppFramework.Crashlytics;
            }
            // No trailing dot: "com.adjust.sdk.Adjust" matches, and so does any longer segment
            // that begins with "com.adjust". The returned value carries a suffix in its enum name,
            // while the fragment does not.
            if (entityName.IndexOf("com.adjust", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AdjustCom;
            }
            if (entityName.IndexOf("com.appsflyer", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AppsFlyer;
            }
            // The matched namespace and the returned enum value have different names; the code
            // maps the "com.crittercism" namespace to Apteligent.
            if (entityName.IndexOf("com.crittercism", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Apteligent;
            }
            if (entityName.IndexOf("com.igaworks", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.IgaWorks;
            }
            // Two unrelated namespaces both yield Tune. Neither fragment has a trailing dot, so
            // each also matches longer segments that begin with it.
            if (entityName.IndexOf("com.mobileapptracker", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                entityName.IndexOf("com.tune", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Tune;
            }
            // This fragment is not shadowed by the previous test: in "com.mobileapptracker" the
            // text after "com." is "mobileapptracker", so it never contains
            // "com.apptracker.android". A name such as "com.apptracker.android.track.AppTracker"
            // therefore reaches this test and returns Leadbolt.
            if (entityName.IndexOf("com.apptracker.android", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Leadbolt;
            }
            if (entityName.IndexOf("com.inneractive", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Inneractive;
            }
            if (entityName.IndexOf("com.loopme", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.LoopMe;
            }
            if (entityName.IndexOf("com.mediabrix", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.MediaBrix;
            }
            // IronSource and the Supersonic namespace tested later share no fragment text, so the
            // order of these two tests does not matter for any name that contains only one of
            // them.
            if (entityName.IndexOf("com.ironsource", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.IronSource;
            }
            if (entityName.IndexOf("com.nativex", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.NativeX;
            }
            if (entityName.IndexOf("com.kakao", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Kakao;
            }
            if (entityName.IndexOf("com.appodeal", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Appodeal;
            }
            if (entityName.IndexOf("com.yandex", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Yandex;
            }
            // The fragment spans two segments and ends with a dot.
            // "com.my.target.ads.MyTargetView" matches, while "com.my.targets" or a bare
            // "com.my.target" does not.
            if (entityName.IndexOf("com.my.target.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.MyTarget;
            }
            if (entityName.IndexOf("com.startapp", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.StartApp;
            }
            if (entityName.IndexOf("org.nexage", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Nexage;
            }
            // The namespace fragment and the returned enum value have different names; the code
            // returns OneByAol for names under this namespace.
            if (entityName.IndexOf("com.millennialmedia", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.OneByAol;
            }
            // Names under "io.presage" are classed as Ogury; the fragment has no trailing dot, so
            // longer segments beginning with "presage" also match.
            if (entityName.IndexOf("io.presage", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Ogury;
            }
            if (entityName.IndexOf("com.smaato", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Smaato;
            }
            if (entityName.IndexOf("com.openx", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.OpenX;
            }
            if (entityName.IndexOf("com.mobvista", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Mobvista;
            }
            if (entityName.IndexOf("biz.clickky", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Clickky;
            }
            if (entityName.IndexOf("com.axonix", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Axonix;
            }
            if (entityName.IndexOf("com.appnext", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Appnext;
            }
            // The trailing dot keeps the match to names with a segment after "acra", such as
            // "org.acra.ACRA"; the bare "org.acra" is not matched.
            if (entityName.IndexOf("org.acra.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Acra;
            }
            if (entityName.IndexOf("com.urbanairship", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.UrbanAirship;
            }
            if (entityName.IndexOf("com.supersonicads", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Supersonic;
            }
            // This test is the only one returning OpenId, which GetAppFrameworkTypes files under
            // Credentials.
            if (entityName.IndexOf("net.openid.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.OpenId;
            }
            if (entityName.IndexOf("com.allunite.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AllUnite;
            }
            // The two Amazon fragments differ after "com.amazon.", so the ads test cannot capture
            // names from the games namespace checked next, and the reverse also holds.
            if (entityName.IndexOf("com.amazon.device.ads.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AmazonAds;
            }
            if (entityName.IndexOf("com.amazon.ags.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AmazonGameCircle;
            }
            if (entityName.IndexOf("com.admarvel.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AdMarvel;
            }
            if (entityName.IndexOf("com.everyplay.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Everyplay;
            }
            if (entityName.IndexOf("com.stripe.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Stripe;
            }
            // The short fragment depends on its trailing dot. "com.vk.sdk.VKSdk" matches, while a
            // segment that merely starts with "vk", such as "com.vkontakte", does not.
            if (entityName.IndexOf("com.vk.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.VKontakte;
            }
            if (entityName.IndexOf("com.apptentive.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Apptentive;
            }
            // Names under "com.appboy." are returned as Braze; this namespace is the only route to
            // that value.
            if (entityName.IndexOf("com.appboy.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Braze;
            }
            // The trailing dot means "com.monet.bidder.x" matches, while a longer segment such as
            // "com.monetization" does not, because its text after "monet" is not a dot.
            if (entityName.IndexOf("com.monet.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AppMonet;
            }
            // Either of two namespace fragments returns AdStir; both need a following segment
            // because of their trailing dots.
            if (entityName.IndexOf("com.glossomads.", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                entityName.IndexOf("com.ad_stir.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AdStir;
            }
            // Two roots, "jp" and "com", are accepted for the same vendor segment. Each needs a
            // segment after "maio".
            if (entityName.IndexOf("jp.maio.", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                entityName.IndexOf("com.maio.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Maio;
            }
            if (entityName.IndexOf("com.swrve.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Swrve;
            }
            if (entityName.IndexOf("co.megacool.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Megacool;
            }
            if (entityName.IndexOf("com.vdopia.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.ChocolateVdopia;
            }
            if (entityName.IndexOf("com.iqzone.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.IqZone;
            }
            if (entityName.IndexOf("com.sponsorpay.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.SponsorPay;
            }
            // The second fragment covers a namespace that starts with "rm.com.android.sdk.". No
            // earlier test matches it: the only earlier fragment starting with "com.android"
            // continues with "vending.billing", so this test sees such names.
            if (entityName.IndexOf("com.revmob.", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                entityName.IndexOf("rm.com.android.sdk.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Revmob;
            }
            // Matching needs the full three-segment prefix with its final dot; a name under
            // "com.intentsoftware" alone is not enough.
            if (entityName.IndexOf("com.intentsoftware.addapptr.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AddApptr;
            }
            if (entityName.IndexOf("com.smartadserver.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.SmartAdServer;
            }
            if (entityName.IndexOf("com.localytics.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Localytics;
            }
            // A short two-segment fragment. "ru.ok.android.sdk.Odnoklassniki" contains it at index
            // 0 and returns OkRu.
            if (entityName.IndexOf("ru.ok.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.OkRu;
            }
            if (entityName.IndexOf("com.appnexus.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AppNexus;
            }
            // The fragment starts and ends with a dot, so it matches under any root namespace but
            // never at the very start of the name. "a.b.appliftsdk.c" gives index 3 and returns
            // AppLift, while "appliftsdk.c" has no leading dot and does not match.
            if (entityName.IndexOf(".appliftsdk.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.AppLift;
            }
            // Same leading-dot form as the previous test: "de.madvertise" would need a following
            // dot to match, and a name starting with "madvertise." has no preceding dot and is
            // missed.
            if (entityName.IndexOf(".madvertise.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Madvertise;
            }
            if (entityName.IndexOf("com.fusepowered.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.FusePowered;
            }
            if (entityName.IndexOf("com.upsight.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Upsight;
            }
            if (entityName.IndexOf("com.mobfox.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.MobFox;
            }
            if (entityName.IndexOf("com.leanplum.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Leanplum;
            }
            if (entityName.IndexOf("com.kochava.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Kochava;
            }
            if (entityName.IndexOf("com.aerserv.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Aerserv;
            }
            if (entityName.IndexOf("com.youappi.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.YouAppi;
            }
            if (entityName.IndexOf("com.mixpanel.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Mixpanel;
            }
            if (entityName.IndexOf("com.instabug.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Instabug;
            }
            if (entityName.IndexOf("com.zendesk.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Zendesk;
            }
            if (entityName.IndexOf("com.mintegral.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Mintegral;
            }
            if (entityName.IndexOf("com.gameanalytics.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.GameAnalytics;
            }
            if (entityName.IndexOf("com.onesignal.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.OneSignal;
            }
            // The root here is "im" rather than "com", which is why this fragment is written with
            // its own root.
            if (entityName.IndexOf("im.getsocial.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.GetSocial;
            }
            if (entityName.IndexOf("com.tenjin.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.Tenjin;
            }
            // Names under this namespace are classed as ByteDance, which GetAppFrameworkTypes
            // files under both Ads and Social.
            if (entityName.IndexOf("com.bytedance.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.ByteDance;
            }
            // Last namespace test. A name that reaches past it has missed every fragment and exact
            // file name above.
            if (entityName.IndexOf("com.ktplay.", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return AppFramework.KtPlay;
            }

            // The fallback for any name that matched nothing, including the empty string. Passing
            // it to GetAppFrameworkTypes yields an empty category list.
            return AppFramework.Unknown;
        }

        /// <summary>
        /// Classifies by file path instead of by class name, with only two rules, tested in order.
        /// Paths are expected with forward slashes: a path written with backslashes, such as
        /// "lib\\x86\\librealm-jni.so", matches neither rule. A null path throws a
        /// NullReferenceException on the first call made on it, and an empty path returns Unknown.
        /// </summary>
        public static AppFramework GetAppFrameworkByFile(string fileName)
        {
            // The leading slash in the suffix requires at least one directory in front of the file
            // name. "lib/x86/librealm-jni.so" returns Realm, but a bare "librealm-jni.so" does
            // not. Because this test runs first, a path under "com/appsflyer/" that ends with this
            // library name is classed as Realm, not AppsFlyer.
            if (fileName.EndsWith("/librealm-jni.so", StringComparison.InvariantCultureIgnoreCase))
            {
                return AppFramework.Realm;
            }
            // This is the slash-separated form of the AppsFlyer namespace, matched anywhere in the
            // path and ignoring case. For example, "assets/com/appsflyer/data.bin" returns
            // AppsFlyer, the same value the name-based lookup gives for "com.appsflyer" names.
            if (fileName.Contains("com/appsflyer/", StringComparison.InvariantCultureIgnoreCase))
            {
                return AppFramework.AppsFlyer;
            }
            // Any other path, including the empty string, falls through to Unknown.
            return AppFramework.Unknown;
        }

        /// <summary>
        /// Returns the categories for one framework value. Each value the two lookup methods above
        /// can return, including Realm, has its own case. Unknown, and any enum value without a
        /// case, yields an empty list. A new list is built on every call, so a caller can change
        /// the returned list without affecting later calls.
        /// </summary>
        public static List<AppFrameworkType> GetAppFrameworkTypes(AppFramework appFramework)
        {
            // Starts as an empty list because the switch has no default branch: for Unknown and
            // for any value with no case, this empty list is what gets sorted and returned.
            List<AppFrameworkType> appFrameworkTypes = new List<AppFrameworkType>();
            // Each case replaces the list as a whole. The order in which a case lists its
            // categories does not reach the caller, because the result is re-sorted before it is
            // returned.
            switch (appFramework)
            {
                case AppFramework.AdjustCom:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics
                    };
                    break;
                // AppsFlyer can come from either lookup, by a "com.appsflyer" name or by a
                // "com/appsflyer/" path, and both routes get these two categories.
                case AppFramework.AppsFlyer:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Tracking
                    };
                    break;
                // The value reached through the "com.crittercism" namespace; it is one of the few
                // values with three categories.
                case AppFramework.Apteligent:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.BugReporting,
                        AppFrameworkType.Benchmarking,
                        AppFrameworkType.Analytics
                    };
                    break;
                // UserAcquisition appears only for this value and for GetSocial and Tenjin further
                // down.
                case AppFramework.IgaWorks:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.UserAcquisition,
                        AppFrameworkType.Ads
                    };
                    break;
                // Tune is reached from either of its two namespace fragments and gets the same
                // pair of categories as AppsFlyer and Kochava.
                case AppFramework.Tune:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Tracking
                    };
                    break;
                case AppFramework.GoogleIAB:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Billing
                    };
                    break;
                // One of the values with three categories, including Distribution; no other case
                // in this switch lists Distribution.
                case AppFramework.HockeyApp:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Distribution,
                        AppFrameworkType.BugReporting,
                        AppFrameworkType.Analytics
                    };
                    break;
                // The result for Facebook comes out ordered by the numeric values of Ads, Misc and
                // Social, not in the order written here.
                case AppFramework.Facebook:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads,
                        AppFrameworkType.Misc,
                        AppFrameworkType.Social
                    };
                    break;
                case AppFramework.Flurry:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics
                    };
                    break;
                case AppFramework.GoogleAnalytics:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics
                    };
                    break;
                case AppFramework.GooglePlayServices:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.GoogleFirebase:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Helpshift:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Support
                    };
                    break;
                case AppFramework.Twitter:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Misc,
                        AppFrameworkType.Social
                    };
                    break;
                // Fabric and Crashlytics get identical category sets, so callers that only look at
                // categories cannot tell the two apart, although the name lookup does.
                case AppFramework.Fabric:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.BugReporting,
                        AppFrameworkType.Analytics
                    };
                    break;
                case AppFramework.Crashlytics:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.BugReporting,
                        AppFrameworkType.Analytics
                    };
                    break;
                case AppFramework.AppLovin:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Chartboost:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.GoogleMobileAds:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.InMobi:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.MoPub:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.NextAppsMetaps:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.TapJoy:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.TnkFactory:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.UnityAds:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Valuepotion is the first value in the ad-network run of cases that also carries
                // Analytics; most of the cases around it have Ads alone.
                case AppFramework.Valuepotion:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads,
                        AppFrameworkType.Analytics
                    };
                    break;
                case AppFramework.Kahuna:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.HeyZap:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.AdColony:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Vungle:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Fyber:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.HyprMx:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Leadbolt:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Inneractive:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.LoopMe:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.MediaBrix:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.IronSource:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.NativeX:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Kakao is matched by the name lookup but given only the generic Misc category.
                case AppFramework.Kakao:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Appodeal:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Yandex:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.MyTarget:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.StartApp:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Nexage:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.OneByAol:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Ogury:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Smaato:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.OpenX:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Mobvista:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Clickky:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Axonix:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Appnext:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Acra, Instabug and Fabric/Crashlytics are the values that carry BugReporting;
                // Acra and Instabug carry nothing else.
                case AppFramework.Acra:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.BugReporting
                    };
                    break;
                case AppFramework.UrbanAirship:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Notifications
                    };
                    break;
                case AppFramework.Supersonic:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Credentials appears only in this case.
                case AppFramework.OpenId:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Credentials
                    };
                    break;
                case AppFramework.AllUnite:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Tracking
                    };
                    break;
                case AppFramework.AmazonAds:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.AmazonGameCircle:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Social,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.AdMarvel:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Everyplay:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Social,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Stripe:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Billing
                    };
                    break;
                case AppFramework.VKontakte:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Social
                    };
                    break;
                case AppFramework.Apptentive:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Support,
                        AppFrameworkType.Feedback,
                        AppFrameworkType.Misc
                    };
                    break;
                // Braze combines Notifications, Ads and Misc, three categories for a single name
                // test.
                case AppFramework.Braze:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Notifications,
                        AppFrameworkType.Ads,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.AppMonet:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.AdStir:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Maio:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Swrve:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Megacool:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Social,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.ChocolateVdopia:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.IqZone:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.SponsorPay:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Revmob:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.AddApptr:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.SmartAdServer:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Localytics and Mixpanel get the same three categories.
                case AppFramework.Localytics:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Notifications,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.OkRu:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Social
                    };
                    break;
                case AppFramework.AppNexus:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.AppLift:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.Madvertise:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.FusePowered:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads,
                        AppFrameworkType.Analytics
                    };
                    break;
                case AppFramework.Upsight:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads,
                        AppFrameworkType.Analytics
                    };
                    break;
                case AppFramework.MobFox:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Leanplum has four categories, the largest set in this switch.
                case AppFramework.Leanplum:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads,
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Notifications,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Kochava:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Tracking
                    };
                    break;
                case AppFramework.Aerserv:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                case AppFramework.YouAppi:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Realm has no name-based test; it is reached only through GetAppFrameworkByFile.
                case AppFramework.Realm:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Mixpanel:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Notifications,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Instabug:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.BugReporting
                    };
                    break;
                case AppFramework.Zendesk:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Support
                    };
                    break;
                case AppFramework.Mintegral:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads
                    };
                    break;
                // Benchmarking appears only here and for Apteligent.
                case AppFramework.GameAnalytics:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Analytics,
                        AppFrameworkType.Benchmarking
                    };
                    break;
                case AppFramework.OneSignal:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Notifications
                    };
                    break;
                case AppFramework.GetSocial:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.UserAcquisition,
                        AppFrameworkType.Misc
                    };
                    break;
                case AppFramework.Tenjin:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.UserAcquisition,
                        AppFrameworkType.Misc
                    };
                    break;
                // ByteDance is the only value that combines Ads with Social alone.
                case AppFramework.ByteDance:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Ads,
                        AppFrameworkType.Social
                    };
                    break;
                case AppFramework.KtPlay:
                    appFrameworkTypes = new List<AppFrameworkType>
                    {
                        AppFrameworkType.Social
                    };
                    break;
                // Unknown is listed on purpose and leaves the initial empty list in place. It
                // behaves the same as a value with no case.
                case AppFramework.Unknown:
                    break;
            }

            // OrderBy on an enum uses the default comparer, which compares the enums' underlying
            // numeric values, so the output follows the declaration values of AppFrameworkType.
            // OrderBy is a stable sort and removes nothing, so any duplicate would stay; no case
            // lists one. ToList makes the list that is returned. For the empty Unknown list this
            // gives a new empty list.
            return appFrameworkTypes.OrderBy(o => o).ToList();
        }
    }
}
