/*
 * Sets up the launcher activity. On creation it inflates the main layout, builds one drawer tab
 * per ManagedTabs.Tabs value through a DrawerTabController, and installs the layout's toolbar as
 * the support action bar. That controller is the shared state: tab creation and popups both reach
 * it through getDrawerTabController, and popups go to whichever stacking tab it reports as
 * current.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System.Text;
using Android.Views;
using Google.Android.Material.AppBar;
using IxbeBex.Tabs;
using AndroidUtilities;
using Java.Lang;
using Java.Util;
using SystemInformation;
using Console = System.Console;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using String = System.String;



namespace IxbeBex
{
  /// <summary>
  /// Listing these ConfigurationChanges makes Android deliver rotation, size, UI-mode and keyboard
  /// changes to the running activity instead of recreating it, so OnCreate and createTabs do not
  /// run again.
  /// </summary>
  [Activity(Theme = "@style/MyTheme", Icon = "@mipmap/iconv2", MainLauncher = true, NoHistory = false,
    ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize
    | Android.Content.PM.ConfigChanges.UiMode | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden
    | Android.Content.PM.ConfigChanges.ScreenLayout, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  public class IxbeBex : AppCompatActivityV7
  {
    /// <summary>
    /// Stays null until the first getDrawerTabController call, which creates it.
    /// </summary>
    private DrawerTabController mDrawerTabController = null;
    /// <summary>
    /// FromHtml in legacy mode turns this template into styled text whose ToString keeps only
    /// "{0}", which String.Format then fills.
    /// </summary>
    public const string export_format = "<html><span><font color=white>{0}</font></span></html>";

    public IxbeBex() 
    {

    }


    #region Lifecycle

    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      // The layout must be set first, because getToolbar looks up Resource.Id.toolbar inside it.
      SetContentView(Resource.Layout.Main);
      
      createTabs();
      createToolbar();
    }

    protected override void OnResume()
    {
      base.OnResume();
    }

    protected override void OnPause()
    {
      base.OnPause();
    }

    #endregion


    public View getToolbar()
    {
      return findViewById<MaterialToolbar>(Resource.Id.toolbar);
    }

    protected new void createToolbar()
    {   
      // The found MaterialToolbar is cast with JavaCast because setSupportActionBar takes the
      // AndroidX Toolbar type.
      setSupportActionBar(getToolbar().JavaCast<AndroidX.AppCompat.Widget.Toolbar>());
    }


    public DrawerTabController getDrawerTabController()
    {
      if (mDrawerTabController == null)
        mDrawerTabController = new DrawerTabController(this);
      return mDrawerTabController;
    }

    private void createTabs()
    {
      // __First and __Last act as bounds, and __Last is excluded, so every value from __First up
      // to the one before __Last gets a tab, in enum order.
      for (ManagedTabs.Tabs tab = ManagedTabs.Tabs.__First; tab < ManagedTabs.Tabs.__Last; tab++)
        getDrawerTabController().createTab(tab);
    }

    protected void showPopupWindow(Java.Lang.String headline, Java.Lang.String text, Android.Views.View view, bool forceFullsize)
    {
      TabManager.Tab tab = getDrawerTabController().getCurrentStackingTab();
      // With no current stacking tab, the popup is silently skipped.
      if (tab != null)
        tab.showPopup(headline, text, view, forceFullsize);
    }

    public void onHeadlineClicked(Java.Lang.String textstring)
    {
      //message to be copied to clipboard
      _ = System.String.Format(Android.Text.Html.FromHtml(export_format, Android.Text.FromHtmlOptions.ModeLegacy).ToString(), textstring.ToString());
      _ = getResources().GetString(Resource.String.file_copied_to_clipboard);
    }

    public void onContentClicked(View v, Java.Lang.String textstring)
    {
      System.String text = System.String.Format(Android.Text.Html.FromHtml(export_format, Android.Text.FromHtmlOptions.ModeLegacy).ToString(), textstring.ToString());
      _ = getResources().GetString(Resource.String.file_content_loading);
    }
  }


  /// <summary>
  /// Inherits all the main activity's behaviour and its AppCompat theme, which its toolbar needs,
  /// adding only intent filters for text content.
  /// </summary>
  [Activity(Theme = "@style/MyTheme")]
  [IntentFilter(new string[] {Intent.ActionView }, Categories = new string[] {Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "content", DataMimeType = "text/*")]
    [IntentFilter(new string[] { Intent.ActionSend }, Categories = new string[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataMimeType = "text/*")]
  public class ExternalTextViewerActivity: IxbeBex
  {
    public ExternalTextViewerActivity()
    {
    } 
  }
}
