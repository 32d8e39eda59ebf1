/*
 * Maps a detected library or SDK, given as an AppFramework value, to its bundled icon.
 * GetAppFrameworkIcon is a single switch: each member with a case loads one framework_icon_
 * drawable through the caller's Android context, and any other value returns null. It holds no
 * state and needs no call order. It parallels the engine lookup, which uses appengine_icon_
 * resources. The two prefixes keep both sets apart in Android's single flat namespace of drawable
 * names, so UnityAds and the Unity engine get different icons.
 */
using Android.Graphics.Drawables;
using SystemInformation.Types;

namespace IxbeBex.Utilities;

/// <summary>
/// Only a static method lives here, so callers reach it through the type name without creating an
/// instance.
/// </summary>
public class AppFrameworkUtilities 
{
    /// <summary>
    /// The context supplies the resources and theme that GetDrawable resolves against. For a member
    /// with a case the result is one loaded drawable; for any other value the context is never read
    /// and null comes back. Resource.Drawable constants are generated from the resource files at
    /// build time, so a case pointing at a missing icon stops the build rather than failing at run
    /// time.
    /// </summary>
    public static Drawable? GetAppFrameworkIcon(Android.Content.Context context, AppFramework appFramework) 
    {
        // The null start is overwritten on every path, default included, so the single return
        // hands back whatever the matched branch set.
        Drawable? drawable = null;
        // Case order carries no meaning: each enum member matches at most one label, and a second
        // label for the same member is a compile error. The members here are not sorted, so search
        // by member name when adding or checking one. An integer cast to AppFramework that names
        // no member skips every label and reaches default.
        switch (appFramework) 
        {
            // Every case follows one rule: the drawable is framework_icon_ plus the enum member's
            // name in lower case, except where the icon goes by the product's own name: AdjustCom
            // (adjust), GoogleFirebase (firebase), Fabric (fabricio), GoogleMobileAds (admob),
            // NextAppsMetaps (metaps), VKontakte (vk), ChocolateVdopia (vdopia) and GoogleIAB
            // (googleappstore). A new member needs a case and a resource named by that rule.
            case AppFramework.AdjustCom:
                // Trace: passing AdjustCom stops at this first label, loads framework_icon_adjust,
                // breaks out, and the method returns that drawable; later labels are never tested.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_adjust);
                break;
            case AppFramework.AppsFlyer:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_appsflyer);
                break;
            case AppFramework.Apteligent:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_apteligent);
                break;
            case AppFramework.IgaWorks:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_igaworks);
                break;
            case AppFramework.Tune:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_tune);
                break;
            case AppFramework.GoogleIAB:
                // Trace of an exception to the naming rule: GoogleIAB loads
                // framework_icon_googleappstore, so searching the resources for the member name
                // finds nothing; take the resource name from the label instead.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_googleappstore);
                break;
            case AppFramework.HockeyApp:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_hockeyapp);
                break;
            case AppFramework.Facebook:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_facebook);
                break;
            case AppFramework.Flurry:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_flurry);
                break;
            case AppFramework.GoogleAnalytics:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_googleanalytics);
                break;
            case AppFramework.GooglePlayServices:
                // Multi-word members are joined and lower-cased with no separator, so
                // GooglePlayServices becomes googleplayservices. Android file-based resource names
                // may hold only lower-case letters, digits and underscores.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_googleplayservices);
                break;
            case AppFramework.GoogleFirebase:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_firebase);
                break;
            case AppFramework.Helpshift:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_helpshift);
                break;
            case AppFramework.Twitter:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_twitter);
                break;
            case AppFramework.Fabric:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_fabricio);
                break;
            case AppFramework.Crashlytics:
                // Fabric and Crashlytics each have their own label and resource, so one detected
                // value never falls back to the other's icon.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_crashlytics);
                break;
            case AppFramework.AppLovin:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_applovin);
                break;
            case AppFramework.Chartboost:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_chartboost);
                break;
            case AppFramework.GoogleMobileAds:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_admob);
                break;
            case AppFramework.InMobi:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_inmobi);
                break;
            case AppFramework.MoPub:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_mopub);
                break;
            case AppFramework.NextAppsMetaps:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_metaps);
                break;
            case AppFramework.TapJoy:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_tapjoy);
                break;
            case AppFramework.TnkFactory:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_tnkfactory);
                break;
            case AppFramework.UnityAds:
                // This icon is separate from appengine_icon_unity, which AppEngineUtilities loads
                // for the Unity engine, so an app showing both gets two different images.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_unityads);
                break;
            case AppFramework.Valuepotion:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_valuepotion);
                break;
            case AppFramework.Kahuna:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_kahuna);
                break;
            case AppFramework.HeyZap:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_heyzap);
                break;
            case AppFramework.AdColony:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_adcolony);
                break;
            case AppFramework.Vungle:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_vungle);
                break;
            case AppFramework.Fyber:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_fyber);
                break;
            case AppFramework.HyprMx:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_hyprmx);
                break;
            case AppFramework.Leadbolt:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_leadbolt);
                break;
            case AppFramework.Inneractive:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_inneractive);
                break;
            case AppFramework.LoopMe:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_loopme);
                break;
            case AppFramework.MediaBrix:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_mediabrix);
                break;
            case AppFramework.IronSource:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_ironsource);
                break;
            case AppFramework.NativeX:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_nativex);
                break;
            case AppFramework.Kakao:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_kakao);
                break;
            case AppFramework.Appodeal:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_appodeal);
                break;
            case AppFramework.Yandex:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_yandex);
                break;
            case AppFramework.MyTarget:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_mytarget);
                break;
            case AppFramework.StartApp:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_startapp);
                break;
            case AppFramework.Nexage:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_nexage);
                break;
            case AppFramework.OneByAol:
                // OneByAol becomes onebyaol: every capital is simply lowered, with no underscores
                // inserted between words.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_onebyaol);
                break;
            case AppFramework.Ogury:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_ogury);
                break;
            case AppFramework.Smaato:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_smaato);
                break;
            case AppFramework.OpenX:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_openx);
                break;
            case AppFramework.Mobvista:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_mobvista);
                break;
            case AppFramework.Clickky:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_clickky);
                break;
            case AppFramework.Axonix:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_axonix);
                break;
            case AppFramework.Appnext:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_appnext);
                break;
            case AppFramework.Acra:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_acra);
                break;
            case AppFramework.UrbanAirship:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_urbanairship);
                break;
            case AppFramework.Supersonic:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_supersonic);
                break;
            case AppFramework.OpenId:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_openid);
                break;
            case AppFramework.AllUnite:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_allunite);
                break;
            case AppFramework.AmazonAds:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_amazonads);
                break;
            case AppFramework.AmazonGameCircle:
                // Long compound names stay whole: AmazonGameCircle gives
                // framework_icon_amazongamecircle, a separate file from the AmazonAds one just
                // above.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_amazongamecircle);
                break;
            case AppFramework.AdMarvel:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_admarvel);
                break;
            case AppFramework.Everyplay:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_everyplay);
                break;
            case AppFramework.Stripe:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_stripe);
                break;
            case AppFramework.VKontakte:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_vk);
                break;
            case AppFramework.Apptentive:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_apptentive);
                break;
            case AppFramework.Braze:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_braze);
                break;
            case AppFramework.AppMonet:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_appmonet);
                break;
            case AppFramework.AdStir:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_adstir);
                break;
            case AppFramework.Maio:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_maio);
                break;
            case AppFramework.Swrve:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_swrve);
                break;
            case AppFramework.Megacool:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_megacool);
                break;
            case AppFramework.ChocolateVdopia:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_vdopia);
                break;
            case AppFramework.IqZone:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_iqzone);
                break;
            case AppFramework.SponsorPay:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_sponsorpay);
                break;
            case AppFramework.Revmob:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_revmob);
                break;
            case AppFramework.AddApptr:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_addapptr);
                break;
            case AppFramework.SmartAdServer:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_smartadserver);
                break;
            case AppFramework.Localytics:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_localytics);
                break;
            case AppFramework.OkRu:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_okru);
                break;
            case AppFramework.AppNexus:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_appnexus);
                break;
            case AppFramework.AppLift:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_applift);
                break;
            case AppFramework.Madvertise:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_madvertise);
                break;
            case AppFramework.FusePowered:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_fusepowered);
                break;
            case AppFramework.Upsight:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_upsight);
                break;
            case AppFramework.MobFox:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_mobfox);
                break;
            case AppFramework.Leanplum:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_leanplum);
                break;
            case AppFramework.Kochava:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_kochava);
                break;
            case AppFramework.Aerserv:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_aerserv);
                break;
            case AppFramework.YouAppi:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_youappi);
                break;
            case AppFramework.Realm:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_realm);
                break;
            case AppFramework.Mixpanel:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_mixpanel);
                break;
            case AppFramework.Instabug:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_instabug);
                break;
            case AppFramework.Zendesk:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_zendesk);
                break;
            case AppFramework.Mintegral:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_mintegral);
                break;
            case AppFramework.GameAnalytics:
                // GameAnalytics and GoogleAnalytics are separate members with separate resources,
                // gameanalytics and googleanalytics. Because both resources exist, swapping them
                // by mistake would still compile and show the wrong icon.
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_gameanalytics);
                break;
            case AppFramework.OneSignal:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_onesignal);
                break;
            case AppFramework.GetSocial:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_getsocial);
                break;
            case AppFramework.Tenjin:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_tenjin);
                break;
            case AppFramework.ByteDance:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_bytedance);
                break;
            case AppFramework.KtPlay:
                drawable = context.GetDrawable(Resource.Drawable.framework_icon_ktplay);
                // This is the last mapped member. A new AppFramework member without a label here
                // returns null from default, and the compiler does not flag the missing label.
                break;
            default:
                // Returning null rather than a placeholder leaves it to callers to pick a fallback
                // image or hide the icon.
                drawable = null;
                break;
        }
        // Drawables loaded from the same resource share one constant state on Android. A caller
        // that tints or resizes the returned icon should call Mutate first, or the change shows on
        // every other copy of that icon.
        return drawable;
    } //EndFunc
} //EndClass
