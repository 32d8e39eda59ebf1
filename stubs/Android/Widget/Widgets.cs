// Stand-in for Mono.Android's Android.Widget: plain view objects that keep what is set on them.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class TextView : View
    {
        private string text = "";

        public TextView(Context context) : base(context) { }

        public virtual string Text
        {
            get => text;
            set
            {
                var old = text;
                text = value ?? "";
                // Unlike Android, whose TextView notifies text watchers on every SetText even when
                // the text is the same, this stub raises TextChanged and AfterTextChanged only
                // when the text really changes.
                if (old != text)
                {
                    TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(text));
                    AfterTextChanged?.Invoke(this, new Android.Text.AfterTextChangedEventArgs(text));
                }
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => new Java.Lang.String(text);
            set => Text = value?.ToString();
        }

        public void SetText(string value, BufferType type) => Text = value;
        public void SetText(int resId) => Text = Context.GetString(resId);
        public string Hint { get; set; }
        public float TextSize { get; set; } = 14;
        public int CurrentTextColor { get; private set; } = Color.Black;
        public Typeface Typeface { get; set; } = Typeface.Default;
        public GravityFlags Gravity { get; set; }
        public bool TextIsSelectable { get; private set; }
        public int MaxLines { get; private set; } = int.MaxValue;

        public void SetTextColor(Color color) { CurrentTextColor = color; }
        /// <summary>
        /// The unit is ignored and the size is stored as given, whereas Android converts it to
        /// pixels by the unit, so TextSize there reads back in pixels.
        /// </summary>
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) { TextSize = size; }
        public void SetTypeface(Typeface typeface, TypefaceStyle style) { Typeface = Typeface.Create(typeface, style); }
        public void SetTextIsSelectable(bool selectable) { TextIsSelectable = selectable; }
        public void SetSingleLine(bool singleLine) { MaxLines = singleLine ? 1 : int.MaxValue; }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class CompoundButton : Button
    {
        private bool isChecked;
        public CompoundButton(Context context) : base(context) { }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        /// <summary>A tap toggles the box, then the click listeners run.</summary>
        public override bool PerformClick()
        {
            Checked = !Checked;
            base.PerformClick();
            // Android's CompoundButton returns whether a click listener handled the click; this
            // stub always returns true.
            return true;
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public class CheckedChangeEventArgs : EventArgs
        {
            public bool IsChecked { get; }
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public int ColorFilter { get; private set; }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; }
        public void SetImageResource(int resId) { Drawable = Context.GetDrawable(resId); }
        public void SetImageBitmap(Bitmap bitmap) { Drawable = new Android.Graphics.Drawables.BitmapDrawable(bitmap); }
        public void SetColorFilter(Color color) { ColorFilter = color; }
        /// <summary>
        /// Ignored in this stub: Android keeps the flag and uses it to fit the view's bounds to the
        /// drawable's aspect ratio.
        /// </summary>
        public void SetAdjustViewBounds(bool adjust) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) { Gravity = gravity; }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
        }
    }

    public class TableLayout : LinearLayout
    {
        private readonly HashSet<int> stretchable = new HashSet<int>();
        private readonly HashSet<int> shrinkable = new HashSet<int>();
        public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public void SetColumnStretchable(int column, bool value) { if (value) stretchable.Add(column); else stretchable.Remove(column); }
        public void SetColumnShrinkable(int column, bool value) { if (value) shrinkable.Add(column); else shrinkable.Remove(column); }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
        }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { Orientation = Orientation.Horizontal; }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public int Column { get; set; } = -1;
            public int Span { get; set; } = 1;
            public LayoutParams() : base(MatchParent, WrapContent) { }
            public LayoutParams(int column) : base(MatchParent, WrapContent) { Column = column; }
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height, weight) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public int ScrollY { get; private set; }
        public bool FullScroll(FocusSearchDirection direction)
        {
            // Android scrolls to the top or to the bottom of the content and reports whether the
            // scroll happened; here a downward scroll stores int.MaxValue and the method always
            // returns true.
            ScrollY = direction == FocusSearchDirection.Up ? 0 : int.MaxValue;
            return true;
        }
        /// <summary>
        /// Android clamps y to the scrollable range; this stub keeps the value as given, negative
        /// or too large.
        /// </summary>
        public void ScrollTo(int x, int y) { ScrollY = y; }
    }

    /// <summary>The platform toolbar: a title, a logo and a menu whose item taps raise MenuItemClick.</summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public string Title { get; set; }
        public int TitleMarginStart { get; set; }
        public Android.Graphics.Drawables.Drawable Logo { get; private set; }
        public Menu Menu { get; } = new Menu();
        public void SetLogo(int resId) { Logo = Context.GetDrawable(resId); }
        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        /// <summary>A tap on one of the toolbar's menu items.</summary>
        public bool PerformMenuItemClick(int itemId)
        {
            var item = Menu.FindItem(itemId);
            if (item == null || MenuItemClick == null)
            {
                return false;
            }
            MenuItemClick(this, new MenuItemClickEventArgs(item));
            return true;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public IMenuItem Item { get; }
            public bool Handled { get; set; } = true;
            public MenuItemClickEventArgs(IMenuItem item) { Item = item; }
        }
    }

    /// <summary>A popup over the window: the host lists the shown ones and their views.</summary>
    public class PopupWindow : Java.Lang.Object
    {
        public static List<PopupWindow> Showing { get; } = new List<PopupWindow>();

        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool IsShowing => Showing.Contains(this);

        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; Width = width; Height = height; Focusable = focusable; }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public PopupWindow(Context context) { }

        /// <summary>
        /// Gravity, x and y are ignored in this stub, unlike Android, which places the popup by
        /// them; a second call while the popup is showing adds nothing.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) { if (!IsShowing) Showing.Add(this); }
        public void Dismiss()
        {
            if (Showing.Remove(this))
            {
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler DismissEvent;
    }
}

namespace Android.Webkit
{
    public class WebView : Android.Views.ViewGroup
    {
        public WebView(Context context) : base(context) { }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text) { Text = text; }
        public IEnumerable<char> Text { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(string text) { Editable = new Java.Lang.String(text); }
        public Java.Lang.String Editable { get; }
    }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }

    public interface ISpanned : Java.Lang.ICharSequence { }

    /// <summary>HTML to text, as a TextView shows it: tags go, entities and line breaks are read.</summary>
    public static class Html
    {
        private class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string text;
            public Spanned(string text) { this.text = text; }
            public override string ToString() => text;
        }

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            // The flags are ignored and all formatting is dropped, so bold, links and other
            // styling come back as plain text; Android keeps them as spans and spaces paragraphs
            // apart according to the mode.
            var text = System.Text.RegularExpressions.Regex.Replace(source ?? "", "<br\\s*/?>|</p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "");
            return new Spanned(System.Net.WebUtility.HtmlDecode(text));
        }

        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);
    }
}
