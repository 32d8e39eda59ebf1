// Stand-in for Mono.Android's Android.Views: views are plain objects in a tree that keep what is set
// on them (text, visibility, children, listeners); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17,
        Start = 8388611, End = 8388613, FillHorizontal = 7, FillVertical = 112, Fill = 119
    }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }

    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(IntPtr handle, JniHandleOwnership transfer) { }

        public Context Context { get; }
        public virtual int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public ViewStates Visibility { get; set; } = ViewStates.Visible;
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Selected { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public int BackgroundColor { get; private set; }
        public TextAlignment TextAlignment { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        /// <summary>
        /// With no layout pass, Width and Height come from LayoutParameters: a positive value is
        /// returned, while MatchParent, WrapContent or no parameters give 0, whereas Android
        /// reports the size found by layout.
        /// </summary>
        public virtual int Width => LayoutParameters?.Width > 0 ? LayoutParameters.Width : 0;
        public virtual int Height => LayoutParameters?.Height > 0 ? LayoutParameters.Height : 0;

        public event EventHandler Click;

        /// <summary>What a tap does: the click listeners run, as Android runs them.</summary>
        public virtual bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }


        public bool HasClickListener => Click != null;

        public void SetBackgroundColor(Android.Graphics.Color color) { BackgroundColor = color; Background = new Android.Graphics.Drawables.ColorDrawable(color); }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        /// <summary>
        /// Posts go straight to the UI queue even for a view not yet in a window, where Android
        /// holds them until the view is attached.
        /// </summary>
        public bool Post(Action action) { UiQueue.Post(action, 0); return true; }
        public bool PostDelayed(Action action, long delay) { UiQueue.Post(action, delay); return true; }

        public T FindViewById<T>(int id) where T : View => FindById(id) as T;
        public View FindViewById(int id) => FindById(id);

        internal virtual View FindById(int id) => Id == id ? this : null;

        /// <summary>Shown when it and every parent up the tree are visible.</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        public IReadOnlyList<View> Children => children.ToList();

        /// <summary>
        /// A child added without LayoutParameters gets none generated here, so they stay null,
        /// unlike Android, which gives it the group's default parameters.
        /// </summary>
        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.Parent = this;
            // An index past the end appends here, where Android throws IndexOutOfBoundsException;
            // a negative index appends in both.
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }

        public virtual void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child);
        }

        public virtual void AddView(View child, int width, int height) => AddView(child, new LayoutParams(width, height));

        public virtual void RemoveView(View child)
        {
            if (child != null && children.Remove(child))
            {
                child.Parent = null;
            }
        }


        public void RemoveViews(int start, int count)
        {
            foreach (var child in children.Skip(start).Take(count).ToList())
            {
                RemoveView(child);
            }
        }

        public void RemoveAllViews() => RemoveViews(0, children.Count);

        internal override View FindById(int id) => base.FindById(id) ?? children.Select(c => c.FindById(id)).FirstOrDefault(v => v != null);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public int Width { get; set; }
            public int Height { get; set; }
            public LayoutParams(int width, int height) { Width = width; Height = height; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
    }

    public interface IMenu : IJavaObject
    {
        void SetGroupDividerEnabled(bool enabled);
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; internal set; }
        public string TitleFormatted { get; internal set; }
        public bool IsVisible { get; internal set; } = true;
        public override string ToString() => TitleFormatted;
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        public List<MenuItem> Items { get; } = new List<MenuItem>();
        public bool GroupDividerEnabled { get; private set; }
        public void SetGroupDividerEnabled(bool enabled) { GroupDividerEnabled = enabled; }
        public int Size() => Items.Count;
        public IMenuItem GetItem(int index) => Items[index];
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
    }

    /// <summary>Reads a menu/*.xml resource: each item's id and title.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;
        public MenuInflater(Context context) { this.context = context; }

        public void Inflate(int menuRes, IMenu menu)
        {
            var target = (Menu)menu;
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            // Descendants flattens items inside groups and submenus into this one menu, and only
            // id, title and visible are read, whereas Android builds submenus and reads icons,
            // ordering and the other item attributes.
            foreach (var item in context.Resources.GetXml(menuRes).Descendants("item"))
            {
                target.Items.Add(new MenuItem
                {
                    ItemId = LayoutInflater.IdOf(context, (string)item.Attribute(android + "id")),
                    TitleFormatted = LayoutInflater.TextOf(context, (string)item.Attribute(android + "title")),
                    IsVisible = (string)item.Attribute(android + "visible") != "false",
                });
            }
        }
    }
}

namespace Java.Lang
{
    public class IllegalStateException : Exception
    {
        public IllegalStateException(string message) : base(message) { }
    }
}
