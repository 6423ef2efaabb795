// Stand-in for the phone that Android runs the app on: a 1080 x 1920 screen at density 3, one UI thread with its own
// SynchronizationContext and the phone's locale, the layout inflater, and what a user does: look, tap, pick, back, leave.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Gms.Ads.Interstitial;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public class Phone : IDisposable
    {
        /// <summary>
        /// Every DisplayMetrics reports these fixed values, where Android reports the device's real
        /// screen.
        /// </summary>
        public const int Largeur = 1080, Hauteur = 1920;
        public const float Densite = 3;
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        readonly BlockingCollection<Action> file = new BlockingCollection<Action>();
        readonly TextWriter log;
        readonly Dictionary<int, string> noms = new Dictionary<int, string>();
        readonly List<View> vues = new List<View>();
        Activity activite;
        string titre;
        InterstitialAd pub;
        bool arrete;

        public Phone(string locale = "en-US", TextWriter log = null)
        {
            this.log = log ?? TextWriter.Null;
            var culture = new CultureInfo(locale);
            var fil = new Thread(() =>
            {
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
                SynchronizationContext.SetSynchronizationContext(new Contexte(this));
                foreach (Action action in file.GetConsumingEnumerable())
                {
                    if (arrete) continue;
                    try { action(); }
                    catch (Exception e)
                    {
                        // An exception escaping an action is kept in Crash and makes the loop skip
                        // every later action, where Android would end the app's process.
                        Crash = e;
                        arrete = true;
                        Log("crash " + e);
                    }
                }
            }) { IsBackground = true, Name = "UI" };
            fil.Start();
        }

        /// <summary>The exception that escaped the app, which stopped the phone; null while it runs.</summary>
        public Exception Crash { get; private set; }

        public T Launch<T>() where T : Activity, new() => Run(() =>
        {
            Type ressource = typeof(T).Assembly.GetType(typeof(T).Namespace + ".Resource");
            foreach (FieldInfo f in ressource.GetNestedTypes().SelectMany(t => t.GetFields()))
                noms[(int)f.GetValue(null)] = f.Name;
            titre = typeof(T).GetCustomAttribute<ActivityAttribute>()?.Label ?? typeof(T).Name;
            if (titre.StartsWith("@string/"))
                titre = Directory.GetFiles(Chemin("Resources", "values"), "*.xml").SelectMany(x => XDocument.Load(x).Root.Elements("string"))
                    .First(e => (string)e.Attribute("name") == titre.Substring(8)).Value;
            var a = new T { Phone = this };
            activite = a;
            a.Cree();
            a.Reprend();
            return a;
        });

        /// <summary>The view tree as text, a line a view, numbered for Tap and Pick.</summary>
        public string Screen() => Run(() =>
        {
            var sb = new StringBuilder(titre + "\n");
            if (pub != null) sb.Append("interstitial " + pub.Unite + " (back closes it)\n");
            vues.Clear();
            Ecrit(sb, activite.Contenu, 0);
            return sb.ToString();
        });

        public void Tap(int n) => Run(() =>
        {
            View v = Vue(n);
            if (!v.Clickable) throw new Refus("#" + n + " is not tappable");
            v.Clique();
        });

        public void Pick(int n, int position) => Run(() =>
        {
            if (Vue(n) is not Spinner s || position < 0 || position >= s.Adapter.Elements.Count) throw new Refus("#" + n + " has no item " + position);
            s.SetSelection(position);
        });

        public void Back() => Run(() =>
        {
            if (pub == null) throw new Refus("nothing to close");
            InterstitialAd ad = pub;
            pub = null;
            Log("interstitial dismissed");
            ad.FullScreenContentCallback?.OnAdDismissedFullScreenContent();
            activite.Reprend();
        });

        public void Pause() => Run(activite.Suspend);

        public void Resume() => Run(activite.Reprend);

        /// <summary>Runs f on the UI thread and returns its result.</summary>
        public R Run<R>(Func<R> f)
        {
            if (Crash != null) throw new InvalidOperationException("the app crashed", Crash);
            var fini = new TaskCompletionSource<R>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try { fini.SetResult(f()); }
                catch (Refus e) { fini.SetException(e); }
            });
            while (!((IAsyncResult)fini.Task).AsyncWaitHandle.WaitOne(50))
                if (Crash != null || arrete) throw new InvalidOperationException("the app crashed", Crash);
            return fini.Task.GetAwaiter().GetResult();
        }

        public void Run(Action action) => Run(() => { action(); return 0; });

        public void Dispose()
        {
            arrete = true;
            file.CompleteAdding();
        }

        internal void Post(Action action)
        {
            try { file.Add(action); } catch (InvalidOperationException) { }
        }

        internal void Log(string ligne) => log.WriteLine(ligne);

        internal string Nom(int id) => noms.TryGetValue(id, out string nom) ? nom : id.ToString();

        internal void Montre(InterstitialAd ad, Activity a)
        {
            pub = ad;
            Log("interstitial " + ad.Unite + " shown");
            a.Suspend();
        }

        internal View Gonfle(Activity a, int layout) => Gonfle(a, XDocument.Load(Chemin("Resources", "layout", Nom(layout) + ".xml")).Root);

        View Gonfle(Activity a, XElement e)
        {
            Type type = typeof(View).Assembly.GetTypes().First(t => t.Name == e.Name.LocalName && typeof(View).IsAssignableFrom(t));
            var v = (View)Activator.CreateInstance(type, a);
            int Ressource(string nom) => noms.First(p => p.Value == nom.Substring(nom.IndexOf('/') + 1)).Key;
            foreach (XAttribute at in e.Attributes().Where(at => at.Name.Namespace == A))
            {
                switch (at.Name.LocalName)
                {
                    case "id": v.Id = Ressource(at.Value); break;
                    case "text": ((TextView)v).Text = at.Value; break;
                    case "src": ((ImageView)v).SetImageResource(Ressource(at.Value)); break;
                    case "background": v.SetBackgroundResource(Ressource(at.Value)); break;
                    case "orientation": ((LinearLayout)v).Orientation = Enum.Parse<Orientation>(at.Value, true); break;
                    case "visibility": v.Visibility = Enum.Parse<ViewStates>(at.Value, true); break;
                }
            }
            int Taille(string s) => s == "match_parent" ? -1 : s == "wrap_content" ? -2 : int.Parse(s.TrimEnd('p', 'x'));
            v.LayoutParameters = new ViewGroup.LayoutParams(Taille((string)e.Attribute(A + "layout_width")), Taille((string)e.Attribute(A + "layout_height")));
            foreach (XElement enfant in e.Elements())
                ((ViewGroup)v).AddView(Gonfle(a, enfant));
            return v;
        }

        void Ecrit(StringBuilder sb, View v, int profondeur)
        {
            sb.Append("#" + vues.Count + " " + new string(' ', 2 * profondeur) + v.GetType().Name);
            vues.Add(v);
            if (v.Id != 0) sb.Append(" id=" + Nom(v.Id));
            sb.Append(v.Decrit());
            if (v.Image != 0) sb.Append(" img=" + Nom(v.Image));
            if (v.Fond != 0) sb.Append(" bg=" + Nom(v.Fond));
            if (v.Visibility != ViewStates.Visible) sb.Append(" hidden");
            sb.Append(FormattableString.Invariant($" {v.Left},{v.Top} {v.Width}x{v.Height}"));
            sb.Append(v.Clickable ? " tap\n" : "\n");
            if (v is ViewGroup g)
                foreach (View enfant in g.Enfants)
                    Ecrit(sb, enfant, profondeur + 1);
        }

        View Vue(int n)
        {
            if (n < 0 || n >= vues.Count) throw new Refus("no view #" + n + " on the last screen");
            if (pub != null) throw new Refus("the interstitial ad covers the screen");
            View v = vues[n];
            for (View p = v; p != activite.Contenu; p = p.Parent)
                if (p == null || p.Visibility != ViewStates.Visible) throw new Refus("#" + n + " is not on the screen");
            return v;
        }

        static string Chemin(params string[] parties) => Path.Combine(new[] { AppContext.BaseDirectory }.Concat(parties).ToArray());

        class Contexte : SynchronizationContext
        {
            readonly Phone phone;
            public Contexte(Phone phone) { this.phone = phone; }
            public override void Post(SendOrPostCallback d, object state) => phone.Post(() => d(state));
            /// <summary>
            /// Runs the callback at once on whichever thread calls Send, unlike a UI thread's
            /// context, which would run it on the UI thread.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override SynchronizationContext CreateCopy() => this;
        }
    }

    /// <summary>A user's command that the phone refuses (no such view, not tappable...); the app goes on.</summary>
    public class Refus : Exception
    {
        public Refus(string message) : base(message) { }
    }
}
