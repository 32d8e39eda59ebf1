/*
 * Looks up the bundled icon for a detected app engine. GetEngineIcon switches on the AppEngine
 * value and loads the matching drawable resource through the supplied Android context. Any engine
 * without a case gets null. It keeps no state, so calls can come in any order.
 */
using Android.Graphics.Drawables;
using SystemInformation.Types;

namespace IxbeBex.Utilities;

public class AppEngineUtilities
{
    /// <summary>
    /// Resource.Drawable ids are generated at build time from the drawable files, so a case naming
    /// a missing resource fails compilation rather than at run time. The context is read only when
    /// a case matches, so the default path never touches it.
    /// </summary>
    public static Drawable? GetEngineIcon(Android.Content.Context context, AppEngine appEngine)
    {
        Drawable? drawable = null;
        switch (appEngine)
        {
            // Engine drawables are appengine_icon_ plus the member name in lower case, unlike the
            // framework icons' framework_icon_ prefix; a new engine needs a resource named that way.
            case AppEngine.Unreal:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_unreal);
                break;
            case AppEngine.Unity:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_unity);
                break;
            case AppEngine.Cocos2dx:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_cocos2dx);
                break;
            case AppEngine.AdobeAir:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_adobeair);
                break;
            case AppEngine.YoYo:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_yoyo);
                break;
            case AppEngine.Xamarin:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_xamarin);
                break;
            case AppEngine.Appcelerator:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_appcelerator);
                break;
            case AppEngine.Cordova:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_cordova);
                break;
            case AppEngine.Qt:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_qt);
                break;
            case AppEngine.Corona:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_corona);
                break;
            case AppEngine.Marmalade:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_marmalade);
                break;
            case AppEngine.CodenameOne:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_codenameone);
                break;
            case AppEngine.Andromo:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_andromo);
                break;
            case AppEngine.ReactNative:
                drawable = context.GetDrawable(Resource.Drawable.appengine_icon_reactnative);
                break;
            // Any member without a case, and any integer cast to AppEngine that names no member,
            // ends here and yields null, so callers must handle a missing icon.
            default:
                drawable = null;
                break;
        }
        // Each call asks the context again, so nothing is cached here between calls.
        return drawable;
    } //EndFunc
} //EndClass
