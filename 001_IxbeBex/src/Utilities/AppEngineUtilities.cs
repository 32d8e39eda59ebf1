using Android.Graphics.Drawables;
using SystemInformation.Types;

namespace IxbeBex.Utilities;

/// <summary>
/// Maps a detected rendering or script engine to its icon; same shape and null rules as the
/// framework helper.
/// </summary>
public class AppEngineUtilities
{
    /// <summary>
    /// Returns null for any engine without a case. Each call loads the drawable from the context
    /// again.
    /// </summary>
    public static Drawable? GetEngineIcon(Android.Content.Context context, AppEngine appEngine)
    {
        Drawable? drawable = null;
        switch (appEngine)
        {
            // Engine drawables carry a DLL_ prefix before the member name, unlike framework icons;
            // a new engine needs a resource named DLL_ plus its exact member name, including case,
            // as with pjsip here.
            case AppEngine.pjsip:
                drawable = context.GetDrawable(Resource.Drawable.DLL_pjsip);
                break;
            case AppEngine.WebKit:
                drawable = context.GetDrawable(Resource.Drawable.DLL_WebKit);
                break;
            case AppEngine.Gecko:
                drawable = context.GetDrawable(Resource.Drawable.DLL_Gecko);
                break;
            case AppEngine.Chromium:
                drawable = context.GetDrawable(Resource.Drawable.DLL_Chromium);
                break;
            case AppEngine.Blink:
                drawable = context.GetDrawable(Resource.Drawable.DLL_Blink);
                break;
            case AppEngine.Trident:
                drawable = context.GetDrawable(Resource.Drawable.DLL_Trident);
                break;
            // Quantum and Gecko, and Blink and Chromium, are separate members here and each loads
            // its own drawable.
            case AppEngine.Quantum:
                drawable = context.GetDrawable(Resource.Drawable.DLL_Quantum);
                break;
            case AppEngine.EdgeHTML:
                drawable = context.GetDrawable(Resource.Drawable.DLL_EdgeHTML);
                break;
            case AppEngine.JavaScriptCore:
                drawable = context.GetDrawable(Resource.Drawable.DLL_JavaScriptCore);
                break;
            case AppEngine.SpiderMonkey:
                drawable = context.GetDrawable(Resource.Drawable.DLL_SpiderMonkey);
                break;
            case AppEngine.Spartan:
                drawable = context.GetDrawable(Resource.Drawable.DLL_Spartan);
                break;
            case AppEngine.Moz2D:
                drawable = context.GetDrawable(Resource.Drawable.DLL_Moz2D);
                break;
            case AppEngine.ChakraCore:
                drawable = context.GetDrawable(Resource.Drawable.DLL_ChakraCore);
                break;
            case AppEngine.ThunderSoft:
                drawable = context.GetDrawable(Resource.Drawable.DLL_ThunderSoft);
                break;
            // Unlisted engines, including ones added to the enum later, give no icon rather than
            // an error.
            default:
                drawable = null;
                break;
        }
        return drawable;
    } //EndFunc
} //EndClass
