using Android.Graphics.Drawables;
using SystemInformation.Types;

namespace IxbeBex.Utilities;

/// <summary>
/// Maps each detected framework to its icon in the app's drawable resources; this class keeps no
/// state.
/// </summary>
public class AppFrameworkUtilities 
{
    /// <summary>
    /// Returns the icon for one framework, or null when the value has no case below. Each call asks
    /// the context for the drawable again, so callers that show many rows call it once per row. A
    /// null result means "no icon", never an error, and callers should leave the image empty rather
    /// than fail. Context must be usable for resource lookup; resource access runs against the
    /// context's current theme and configuration.
    /// </summary>
    public static Drawable? GetAppFrameworkIcon(Android.Content.Context context, AppFramework appFramework) 
    {
        // Starts as null so any path that skips every case still returns no icon.
        Drawable? drawable = null;
        // Case order carries no meaning: the labels are distinct enum constants and the compiler
        // rejects a duplicate, so only one case can ever match. New cases can go anywhere.
        switch (appFramework) 
        {
            // Every case follows one rule: the drawable's resource name equals the enum member's
            // name. Renaming either side means renaming the other, or the build breaks on the
            // missing resource id.
            case AppFramework.AvaloniaUI:
                drawable = context.GetDrawable(Resource.Drawable.AvaloniaUI);
                break;
            case AppFramework.BubbleTeaframework:
                drawable = context.GetDrawable(Resource.Drawable.BubbleTeaframework);
                break;
            case AppFramework.CarUI:
                drawable = context.GetDrawable(Resource.Drawable.CarUI);
                break;
            case AppFramework.Cocos2d:
                drawable = context.GetDrawable(Resource.Drawable.Cocos2d);
                break;
            case AppFramework.Cordova:
                drawable = context.GetDrawable(Resource.Drawable.Cordova);
                break;
            case AppFramework.Electron:
                drawable = context.GetDrawable(Resource.Drawable.Electron);
                break;
            case AppFramework.Embarcadero:
                drawable = context.GetDrawable(Resource.Drawable.Embarcadero);
                break;
            case AppFramework.FLTK:
                drawable = context.GetDrawable(Resource.Drawable.FLTK);
                break;
            case AppFramework.Flutter:
                drawable = context.GetDrawable(Resource.Drawable.Flutter);
                break;
            case AppFramework.FreePascal:
                drawable = context.GetDrawable(Resource.Drawable.FreePascal);
                break;
            case AppFramework.GOTK:
                drawable = context.GetDrawable(Resource.Drawable.GOTK);
                break;
            case AppFramework.GTK:
                drawable = context.GetDrawable(Resource.Drawable.GTK);
                break;
            // The Generic members are separate values from their short forms and have their own
            // drawables, so GenericQT and QT, or GenericXamarin and Xamarin, can show different
            // icons.
            case AppFramework.GenericAppkit:
                drawable = context.GetDrawable(Resource.Drawable.GenericAppkit);
                break;
            case AppFramework.GenericAwt:
                drawable = context.GetDrawable(Resource.Drawable.GenericAwt);
                break;
            case AppFramework.GenericBlueZ:
                drawable = context.GetDrawable(Resource.Drawable.GenericBlueZ);
                break;
            case AppFramework.GenericBluetooth:
                drawable = context.GetDrawable(Resource.Drawable.GenericBluetooth);
                break;
            case AppFramework.GenericBluetoothSig:
                drawable = context.GetDrawable(Resource.Drawable.GenericBluetoothSig);
                break;
            case AppFramework.GenericDarwin:
                drawable = context.GetDrawable(Resource.Drawable.GenericDarwin);
                break;
            case AppFramework.GenericDotNet:
                drawable = context.GetDrawable(Resource.Drawable.GenericDotNet);
                break;
            case AppFramework.GenericFoundation:
                drawable = context.GetDrawable(Resource.Drawable.GenericFoundation);
                break;
            case AppFramework.GenericGLAdvanceRealtime:
                drawable = context.GetDrawable(Resource.Drawable.GenericGLAdvanceRealtime);
                break;
            case AppFramework.GenericGLX:
                drawable = context.GetDrawable(Resource.Drawable.GenericGLX);
                break;
            case AppFramework.GenericJavaScript:
                drawable = context.GetDrawable(Resource.Drawable.GenericJavaScript);
                break;
            case AppFramework.GenericLuxology:
                drawable = context.GetDrawable(Resource.Drawable.GenericLuxology);
                break;
            case AppFramework.GenericMac:
                drawable = context.GetDrawable(Resource.Drawable.GenericMac);
                break;
            case AppFramework.GenericMono:
                drawable = context.GetDrawable(Resource.Drawable.GenericMono);
                break;
            case AppFramework.GenericMotif:
                drawable = context.GetDrawable(Resource.Drawable.GenericMotif);
                break;
            // GenericQT and QtRuby are told apart by casing and suffix only; keep the exact
            // spelling when adding matching drawables.
            case AppFramework.GenericQT:
                drawable = context.GetDrawable(Resource.Drawable.GenericQT);
                break;
            case AppFramework.GenericQtRuby:
                drawable = context.GetDrawable(Resource.Drawable.GenericQtRuby);
                break;
            case AppFramework.GenericVP:
                drawable = context.GetDrawable(Resource.Drawable.GenericVP);
                break;
            case AppFramework.GenericVulkan:
                drawable = context.GetDrawable(Resource.Drawable.GenericVulkan);
                break;
            // GenericXamarinOSX, GenericXamarin, Xamarin and XamarinForms are four separate
            // members, each with its own resource.
            case AppFramework.GenericXamarinOSX:
                drawable = context.GetDrawable(Resource.Drawable.GenericXamarinOSX);
                break;
            case AppFramework.GenericXamarin:
                drawable = context.GetDrawable(Resource.Drawable.GenericXamarin);
                break;
            case AppFramework.GenericXaw:
                drawable = context.GetDrawable(Resource.Drawable.GenericXaw);
                break;
            case AppFramework.IUpKit:
                drawable = context.GetDrawable(Resource.Drawable.IUpKit);
                break;
            case AppFramework.Irrlicht:
                drawable = context.GetDrawable(Resource.Drawable.Irrlicht);
                break;
            case AppFramework.Java:
                drawable = context.GetDrawable(Resource.Drawable.Java);
                break;
            // Java and JavaSE are distinct values; an app reported as JavaSE never falls back to
            // the Java icon.
            case AppFramework.JavaSE:
                drawable = context.GetDrawable(Resource.Drawable.JavaSE);
                break;
            case AppFramework.Kivy:
                drawable = context.GetDrawable(Resource.Drawable.Kivy);
                break;
            case AppFramework.Kotlin:
                drawable = context.GetDrawable(Resource.Drawable.Kotlin);
                break;
            case AppFramework.Lazarus:
                drawable = context.GetDrawable(Resource.Drawable.Lazarus);
                break;
            case AppFramework.Lens:
                drawable = context.GetDrawable(Resource.Drawable.Lens);
                break;
            // LuxologyModo, LuxologyModo3D and GenericLuxology each name a distinct drawable; none
            // shares another's image.
            case AppFramework.LuxologyModo:
                drawable = context.GetDrawable(Resource.Drawable.LuxologyModo);
                break;
            case AppFramework.LuxologyModo3D:
                drawable = context.GetDrawable(Resource.Drawable.LuxologyModo3D);
                break;
            case AppFramework.MFC:
                drawable = context.GetDrawable(Resource.Drawable.MFC);
                break;
            case AppFramework.NppFramework:
                drawable = context.GetDrawable(Resource.Drawable.NppFramework);
                break;
            case AppFramework.QT:
                drawable = context.GetDrawable(Resource.Drawable.QT);
                break;
            case AppFramework.ReactNative:
                drawable = context.GetDrawable(Resource.Drawable.ReactNative);
                break;
            case AppFramework.SDL:
                drawable = context.GetDrawable(Resource.Drawable.SDL);
                break;
            // SDL and SDL2 stay separate here, so both icons must exist in the resources.
            case AppFramework.SDL2:
                drawable = context.GetDrawable(Resource.Drawable.SDL2);
                break;
            case AppFramework.SlintPanel:
                drawable = context.GetDrawable(Resource.Drawable.SlintPanel);
                break;
            case AppFramework.Sparkle:
                drawable = context.GetDrawable(Resource.Drawable.Sparkle);
                break;
            case AppFramework.Squirrel:
                drawable = context.GetDrawable(Resource.Drawable.Squirrel);
                break;
            case AppFramework.StatusBarAppLibrary:
                drawable = context.GetDrawable(Resource.Drawable.StatusBarAppLibrary);
                break;
            case AppFramework.Swing:
                drawable = context.GetDrawable(Resource.Drawable.Swing);
                break;
            case AppFramework.Tigase:
                drawable = context.GetDrawable(Resource.Drawable.Tigase);
                break;
            case AppFramework.UnrealEngine:
                drawable = context.GetDrawable(Resource.Drawable.UnrealEngine);
                break;
            case AppFramework.WPF:
                drawable = context.GetDrawable(Resource.Drawable.WPF);
                break;
            case AppFramework.WinForms:
                drawable = context.GetDrawable(Resource.Drawable.WinForms);
                break;
            case AppFramework.WindowsAPI:
                drawable = context.GetDrawable(Resource.Drawable.WindowsAPI);
                break;
            case AppFramework.XCharts:
                drawable = context.GetDrawable(Resource.Drawable.XCharts);
                break;
            case AppFramework.Xamarin:
                drawable = context.GetDrawable(Resource.Drawable.Xamarin);
                break;
            case AppFramework.Xceed:
                drawable = context.GetDrawable(Resource.Drawable.Xceed);
                break;
            case AppFramework.Xcode:
                drawable = context.GetDrawable(Resource.Drawable.Xcode);
                break;
            case AppFramework.XtraLayout:
                drawable = context.GetDrawable(Resource.Drawable.XtraLayout);
                break;
            case AppFramework.Zephyr:
                drawable = context.GetDrawable(Resource.Drawable.Zephyr);
                break;
            // The members from here on follow no alphabetical order; check the whole switch before
            // adding a value to avoid assuming it is missing.
            case AppFramework.Bootstrap:
                drawable = context.GetDrawable(Resource.Drawable.Bootstrap);
                break;
            case AppFramework.Blazor:
                drawable = context.GetDrawable(Resource.Drawable.Blazor);
                break;
            // Blazor and BlazorWasm each load their own drawable.
            case AppFramework.BlazorWasm:
                drawable = context.GetDrawable(Resource.Drawable.BlazorWasm);
                break;
            case AppFramework.Unity:
                drawable = context.GetDrawable(Resource.Drawable.Unity);
                break;
            case AppFramework.Godot:
                drawable = context.GetDrawable(Resource.Drawable.Godot);
                break;
            // Corona and Solar2D are separate members with separate drawables; neither case maps
            // to the other.
            case AppFramework.Corona:
                drawable = context.GetDrawable(Resource.Drawable.Corona);
                break;
            case AppFramework.Titanium:
                drawable = context.GetDrawable(Resource.Drawable.Titanium);
                break;
            case AppFramework.NativeScript:
                drawable = context.GetDrawable(Resource.Drawable.NativeScript);
                break;
            case AppFramework.Ionic:
                drawable = context.GetDrawable(Resource.Drawable.Ionic);
                break;
            case AppFramework.Capacitor:
                drawable = context.GetDrawable(Resource.Drawable.Capacitor);
                break;
            // MAUI is distinct from the Xamarin members above.
            case AppFramework.MAUI:
                drawable = context.GetDrawable(Resource.Drawable.MAUI);
                break;
            case AppFramework.JetpackCompose:
                drawable = context.GetDrawable(Resource.Drawable.JetpackCompose);
                break;
            case AppFramework.Defold:
                drawable = context.GetDrawable(Resource.Drawable.Defold);
                break;
            case AppFramework.GameMaker:
                drawable = context.GetDrawable(Resource.Drawable.GameMaker);
                break;
            case AppFramework.LibGDX:
                drawable = context.GetDrawable(Resource.Drawable.LibGDX);
                break;
            case AppFramework.AdobeAIR:
                drawable = context.GetDrawable(Resource.Drawable.AdobeAIR);
                break;
            case AppFramework.B4A:
                drawable = context.GetDrawable(Resource.Drawable.B4A);
                break;
            case AppFramework.AppInventor:
                drawable = context.GetDrawable(Resource.Drawable.AppInventor);
                break;
            case AppFramework.Delphi:
                drawable = context.GetDrawable(Resource.Drawable.Delphi);
                break;
            case AppFramework.Solar2D:
                drawable = context.GetDrawable(Resource.Drawable.Solar2D);
                break;
            case AppFramework.Framework7:
                drawable = context.GetDrawable(Resource.Drawable.Framework7);
                break;
            case AppFramework.Quasar:
                drawable = context.GetDrawable(Resource.Drawable.Quasar);
                break;
            case AppFramework.Kony:
                drawable = context.GetDrawable(Resource.Drawable.Kony);
                break;
            case AppFramework.Sencha:
                drawable = context.GetDrawable(Resource.Drawable.Sencha);
                break;
            case AppFramework.Construct:
                drawable = context.GetDrawable(Resource.Drawable.Construct);
                break;
            case AppFramework.Gideros:
                drawable = context.GetDrawable(Resource.Drawable.Gideros);
                break;
            case AppFramework.Marmalade:
                drawable = context.GetDrawable(Resource.Drawable.Marmalade);
                break;
            case AppFramework.MonoGame:
                drawable = context.GetDrawable(Resource.Drawable.MonoGame);
                break;
            case AppFramework.UnoPlatform:
                drawable = context.GetDrawable(Resource.Drawable.UnoPlatform);
                break;
            case AppFramework.XamarinForms:
                drawable = context.GetDrawable(Resource.Drawable.XamarinForms);
                break;
            case AppFramework.Felgo:
                drawable = context.GetDrawable(Resource.Drawable.Felgo);
                break;
            case AppFramework.OpenFL:
                drawable = context.GetDrawable(Resource.Drawable.OpenFL);
                break;
            case AppFramework.Rhodes:
                drawable = context.GetDrawable(Resource.Drawable.Rhodes);
                break;
            // Reached by any member without a case here, including members added to the enum
            // later; those show no icon until a case and drawable are added.
            default:
                drawable = null;
                break;
        }
        // Single return point: the value is either the loaded drawable or the null set above.
        return drawable;
    } //EndFunc
} //EndClass
