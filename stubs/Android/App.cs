// Stand-in for Android's activity, context, intent, assets and display, written from what src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        internal View Contenu;
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        internal void Cree() => OnCreate(null);
        internal void Reprend() => OnResume();
        internal void Suspend() => OnPause();
        public void SetContentView(int layoutResID) => Contenu = Phone.Gonfle(this, layoutResID);
        public T FindViewById<T>(int id) where T : View => (T)Contenu.Trouve(id);
        public Resources Resources => new Resources();
        public AssetManager Assets { get; } = new AssetManager();
        public IWindowManager WindowManager { get; } = new Display();
        /// <summary>
        /// Only writes the intent to the log and starts nothing, where Android would start the
        /// matching activity or show the chooser.
        /// </summary>
        public void StartActivity(Intent intent) => Phone.Log("intent " + intent);
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        internal Phone Phone;
    }

    public class Intent
    {
        public const string ActionSend = "SEND";
        public const string ExtraSubject = "SUBJECT";
        public const string ExtraText = "TEXT";
        public const string ExtraHtmlText = "HTML_TEXT";
        readonly string action;
        string type, titre;
        Intent cible;
        readonly List<string> extras = new List<string>();
        public Intent(string action) { this.action = action; }
        public void PutExtra(string name, string value) => extras.Add(name + "=" + value);
        public void PutExtra(string name, bool value) => extras.Add(name + "=" + value);
        public void SetType(string type) => this.type = type;
        public static Intent CreateChooser(Intent target, string title) => new Intent("CHOOSER") { cible = target, titre = title };
        public override string ToString() =>
            (cible != null ? "chooser \"" + titre + "\": " + cible : string.Join(" ", new[] { action, type }.Concat(extras)))
            .Replace("\r", "\\r").Replace("\n", "\\n");
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }

    public class Resources
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; } = Phone.Largeur;
        public int HeightPixels { get; } = Phone.Hauteur;
        public float Density { get; } = Phone.Densite;
    }

    public enum ComplexUnitType { Sp }
}

namespace Android.Views
{
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display : IWindowManager
    {
        public Display DefaultDisplay => this;
        /// <summary>
        /// Leaves outMetrics as it is, where Android fills it with the display's size and density;
        /// here the values come from the Phone's fixed constants when the DisplayMetrics is built.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics) { }
    }
}

namespace Android.Runtime
{
    /// <summary>Stand-in: Android.Runtime is named by MainActivity's usings only.</summary>
    public static class Marque { }
}

namespace Android.Views.Animations
{
    /// <summary>Stand-in: Android.Views.Animations is named by MainActivity's usings only.</summary>
    public static class Marque { }
}

namespace Java.Lang
{
    public class Object
    {
        internal object Valeur;
        public override string ToString() => Convert.ToString(Valeur);
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 1;
        }
    }
}
