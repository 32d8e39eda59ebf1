/*
 * Lists third-party app libraries and services, each as one value. Unknown comes first, so it is
 * zero and the default of an unset field.
 */
using System.ComponentModel;

namespace SystemInformation.Types
{
    /// <summary>
    /// App packages / framework
    /// </summary>
    public enum AppFramework
    {
        /// <summary>
        /// Undefined framework
        /// </summary>
        Unknown,

        /// <summary>
        /// Description holds display text where it differs from the identifier; here the identifier
        /// carries a suffix that the display name drops.
        /// </summary>
        [Description("Adjust")]
        AdjustCom,

        /// <summary>
        /// Members without a Description attribute have no display text apart from the identifier
        /// itself.
        /// </summary>
        AppsFlyer,

        Apteligent,

        [Description("IGAWorks")]
        IgaWorks,

        [Description("Tune / MobileAppTracking")]
        Tune,

        [Description("Google In-App Billing")]
        GoogleIAB,

        HockeyApp,

        Facebook,

        Flurry,

        [Description("Google Analytics")]
        GoogleAnalytics,

        [Description("Google Play Services")]
        GooglePlayServices,

        [Description("Google Firebase")]
        GoogleFirebase,

        Helpshift,

        Twitter,

        Fabric,

        Crashlytics,

        AppLovin,

        Chartboost,

        /// <summary>
        /// One Description can cover several names for the same offering, joined with a slash.
        /// </summary>
        [Description("AdMob / Google Mobile Ads")]
        GoogleMobileAds,

        InMobi,

        MoPub,

        /// <summary>
        /// The Description text need not match the identifier in full; this one keeps only the
        /// first part.
        /// </summary>
        [Description("NextApps")]
        NextAppsMetaps,

        TapJoy,

        [Description("TNK Factory")]
        TnkFactory,

        [Description("Unity Ads")]
        UnityAds,

        Valuepotion,

        Kahuna,

        HeyZap,

        AdColony,

        Vungle,

        Fyber,

        HyprMx,

        Leadbolt,

        Inneractive,

        LoopMe,

        MediaBrix,

        [Description("ironSource")]
        IronSource,

        NativeX,

        Kakao,

        Appodeal,

        Yandex,

        [Description("myTarget")]
        MyTarget,
        
        /// <summary>
        /// Values are numbered implicitly in declaration order, so inserting or reordering members
        /// shifts the numbers of all later ones. This matters wherever these values are stored or
        /// compared as integers.
        /// </summary>
        StartApp,
        
        Nexage,

        [Description("One by AOL / Millennial")]
        OneByAol,

        Ogury,

        Smaato,

        OpenX,

        Mobvista,

        Clickky,

        Axonix,

        Appnext,
        
        [Description("ACRA")]
        Acra,

        [Description("Urban Airship")]
        UrbanAirship,

        Supersonic,

        [Description("OpenID")]
        OpenId,

        AllUnite,

        [Description("Amazon Mobile Ads")]
        AmazonAds,

        [Description("Amazon GameCircle")]
        AmazonGameCircle,

        AdMarvel,

        Everyplay,

        Stripe,

        [Description("ВКонта́кте / VKontakte")]
        VKontakte,

        Apptentive,

        [Description("Braze / Appboy")]
        Braze,

        AppMonet,

        AdStir,

        Maio,

        Swrve,

        Megacool,

        [Description("Chocolate / Vdopia")]
        ChocolateVdopia,

        [Description("IQzone")]
        IqZone,

        SponsorPay,

        Revmob,

        AddApptr,

        [Description("Smart")]
        SmartAdServer,

        Localytics,

        [Description("ok.ru")]
        OkRu,

        AppNexus,

        AppLift,

        Madvertise,

        [Description("Fuse")]
        FusePowered,

        Upsight,

        [Description("Mobfox")]
        MobFox,

        Leanplum,

        Kochava,

        Aerserv,

        YouAppi,
        
        Realm,

        Mixpanel,

        Instabug,

        Zendesk,

        Mintegral,
        
        GameAnalytics,
        
        OneSignal,
        
        GetSocial,
        
        Tenjin,

        ByteDance,

        /// <summary>
        /// Adding new members after this last one leaves every existing number unchanged.
        /// </summary>
        [Description("KTplay")]
        KtPlay,
    }
}
