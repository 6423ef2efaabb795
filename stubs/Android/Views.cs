// Stand-in for Android's views and widgets, written from what src/ calls: each view keeps what the code sets, and its
// Left/Top/Width/Height come from its layout params, as a layout pass would give them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible, Invisible }

    [Flags]
    public enum GravityFlags { Left = 3, Right = 5, Center = 17 }

    public class View
    {
        EventHandler click;
        internal int Image, Fond;
        internal float PosX, PosY;
        public View(Context context) { Context = context; }
        public Context Context { get; }
        internal int Id { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool Clickable { get; set; }
        public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }
        internal void Clique() => click?.Invoke(this, EventArgs.Empty);
        public void SetBackgroundResource(int resid) => Fond = resid;
        public void SetX(float x) => PosX = x;
        public void SetY(float y) => PosY = y;
        public int Left => (LayoutParameters as ViewGroup.MarginLayoutParams)?.LeftMargin ?? 0;
        public int Top => (LayoutParameters as ViewGroup.MarginLayoutParams)?.TopMargin ?? 0;
        public int Width => Mesure(LayoutParameters?.Width, () => Parent?.Width ?? Phone.Largeur);
        public int Height => Mesure(LayoutParameters?.Height, () => Parent?.Height ?? Phone.Hauteur);
        /// <summary>
        /// A negative size other than -1, such as WrapContent (-2), gives 0 here, unlike Android,
        /// which measures the content. A size of -1 takes the parent's size, or the Phone's when
        /// the view has no parent.
        /// </summary>
        static int Mesure(int? taille, Func<int> parent) => taille >= 0 ? taille.Value : taille == -1 ? parent() : 0;
        public void BringToFront()
        {
            if (Parent == null) return;
            Parent.Enfants.Remove(this);
            Parent.Enfants.Add(this);
        }
        internal virtual View Trouve(int id) => Id == id ? this : null;
        internal virtual string Decrit() => "";
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Enfants = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public void AddView(View child)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            child.Parent = this;
            Enfants.Add(child);
        }
        public void RemoveView(View view)
        {
            if (Enfants.Remove(view)) view.Parent = null;
        }
        public void RemoveAllViews()
        {
            foreach (View v in Enfants) v.Parent = null;
            Enfants.Clear();
        }
        internal override View Trouve(int id) => base.Trouve(id) ?? Enfants.Select(v => v.Trouve(id)).FirstOrDefault(v => v != null);

        public class LayoutParams
        {
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int MarginStart { get; set; }
        }
    }
}

namespace Android.Widget
{
    public enum Orientation { Horizontal, Vertical }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        internal GravityFlags Gravite;
        public void SetGravity(GravityFlags gravity) => Gravite = gravity;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; } = "";
        internal Color Couleur;
        public float TextSize { get; set; }
        public Typeface Typeface { get; set; }
        public GravityFlags Gravity { get; set; }
        internal int Hauteur;
        public void SetTextColor(Color color) => Couleur = color;
        /// <summary>
        /// The unit is ignored and the size kept as given, unlike Android, which converts it by the
        /// unit and reports TextSize in pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        /// <summary>
        /// The style argument is ignored here, while Android applies it to the typeface.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
        /// <summary>
        /// Height still comes from the layout params, unlike Android, where setHeight makes the
        /// view exactly that many pixels tall.
        /// </summary>
        public void SetHeight(int pixels) => Hauteur = pixels;
        internal override string Decrit() => " \"" + Text.Replace("\n", "\\n") + "\"";
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public void SetImageResource(int resId) => Image = resId;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public interface ISpinnerAdapter
    {
        List<string> Elements { get; }
    }

    public class ArrayAdapter<T> : ISpinnerAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { Elements = objects.Select(o => Convert.ToString(o)).ToList(); }
        public List<string> Elements { get; }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    public class Spinner : AdapterView
    {
        int choisi;
        public Spinner(Context context) : base(context) { }
        public ISpinnerAdapter Adapter { get; set; }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public long SelectedItemId => choisi;
        public Java.Lang.Object GetItemAtPosition(int position) => new Java.Lang.Object { Valeur = Adapter.Elements[position] };
        public void SetSelection(int position)
        {
            if (position == choisi) return;
            choisi = position;
            Context.Phone.Post(() => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(position)));
        }
        internal override string Decrit() => " " + string.Join(" | ", Adapter.Elements.Select((e, i) => (i == choisi ? "*" : "") + e));
    }
}

namespace Android.Webkit
{
    public class WebView : View
    {
        string page;
        public WebView(Context context) : base(context) { }
        public void LoadUrl(string url)
        {
            const string actif = "file:///android_asset/";
            bool lu = !url.StartsWith(actif) || File.Exists(Path.Combine(AppContext.BaseDirectory, "Assets", url.Substring(actif.Length)));
            page = url + (lu ? "" : " (error: not found)");
            Context.Phone.Log("page " + page);
        }
        internal override string Decrit() => " page " + page;
    }
}
