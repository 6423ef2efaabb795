using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Widget;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ronda.Tests
{
    /// <summary>One line of the Phone's screen.</summary>
    record Ligne(int N, string Type, string Id, string Texte, string Img, bool Cache, int X, int Y, bool Tap)
    {
        /// <summary>
        /// Trailing digits of the image name, with "0" in front so a name without digits gives 0:
        /// "Faz12" gives 12.
        /// </summary>
        public int Num => int.Parse("0" + Regex.Match(Img ?? "", @"\d*$").Value);
    }

    /// <summary>MainActivity on a Phone, read through its screen as a user reads it.</summary>
    sealed class Jeu : IDisposable
    {
        /// <summary>
        /// Main and Adverse are the Y rows of the player's and the computer's hands; RangsTapis are
        /// the Y rows of the table.
        /// </summary>
        public const int Main = 1210, Adverse = 15;
        static readonly int[] RangsTapis = { 367, 622, 877 };
        /// <summary>
        /// Parses one screen line such as `#12 Carte id=x img=Faz3 412,1210 100x150 tap`; lines
        /// that do not match are dropped by Lignes.
        /// </summary>
        static readonly Regex Format = new Regex(@"^#(?<n>\d+) +(?<type>\w+)(?: id=(?<id>\w+))?(?<texte>.*?)(?: img=(?<img>\w+))?(?: bg=\w+)?(?<cache> hidden)? (?<x>-?\d+),(?<y>-?\d+) \d+x\d+(?<tap> tap)?$");
        readonly StringWriter journal = new StringWriter();
        public readonly Phone Phone;
        public readonly MainActivity Activite;

        public Jeu(string locale = "en-US")
        {
            Phone = new Phone(locale, journal);
            Activite = Phone.Launch<MainActivity>();
        }

        public string Journal => Phone.Run(() => journal.ToString());

        public static List<Ligne> Lignes(string ecran) => ecran.Split('\n').Select(l => Format.Match(l)).Where(m => m.Success)
            .Select(m => new Ligne(int.Parse(m.Groups["n"].Value), m.Groups["type"].Value, m.Groups["id"].Value,
                m.Groups["texte"].Value.Trim().Trim('"'), m.Groups["img"].Value, m.Groups["cache"].Success,
                int.Parse(m.Groups["x"].Value), int.Parse(m.Groups["y"].Value), m.Groups["tap"].Success)).ToList();

        public static List<Ligne> Cartes(string ecran, int rang) => Lignes(ecran).Where(l => l.Type == "Carte" && l.Y == rang).ToList();
        public static List<Ligne> MainJoueur(string ecran) => Cartes(ecran, Main).Where(l => l.Tap).ToList();
        public static List<int> Tapis(string ecran) => Lignes(ecran).Where(l => l.Type == "Carte" && !l.Tap && RangsTapis.Contains(l.Y)).Select(l => l.Num).OrderBy(n => n).ToList();
        public static Ligne Vue(string ecran, string id) => Lignes(ecran).First(l => l.Id == id);
        public static int Score(string ecran, bool joueur) => int.Parse(Vue(ecran, joueur ? "scorej" : "scorea").Texte);

        /// <summary>The takings count shown on the player's (or the computer's) Recette.</summary>
        public static int Recette(string ecran, bool joueur)
        {
            List<Ligne> l = Lignes(ecran);
            // The player's Recette sits at Main + 5 and the computer's at Y 10, and its count is
            // the line right after it; a hidden Recette counts 0, and a missing one makes the
            // index -1 and throws.
            int i = l.FindIndex(x => x.Type == "Recette" && x.Y == (joueur ? Main + 5 : 10));
            return l[i].Cache ? 0 : int.Parse(l[i + 1].Texte);
        }

        /// <summary>All cards at rest: none on its way, none of the player's away from the hand.</summary>
        public static bool AuRepos(string ecran) => Lignes(ecran).Where(l => l.Type == "Carte")
            .All(l => l.Y == Adverse || (l.Y == Main && l.Tap) || (RangsTapis.Contains(l.Y) && !l.Tap));

        /// <summary>Polls the screen until it meets the condition; fails with the last screen after the time bound.</summary>
        public string Attend(Func<string, bool> condition, int secondes = 20)
        {
            var temps = Stopwatch.StartNew();
            string ecran = Phone.Screen();
            while (!condition(ecran))
            {
                Assert.True(temps.Elapsed.TotalSeconds < secondes, "waited in vain, the screen is:\n" + ecran);
                Thread.Sleep(50);
                ecran = Phone.Screen();
            }
            return ecran;
        }

        /// <summary>The player's turn, with the cards at rest.</summary>
        public static bool Pret(string ecran) => MainJoueur(ecran).Count > 0 && !Vue(ecran, "Fleche2").Cache && AuRepos(ecran);

        /// <summary>Waits for the player's turn, seen on two screens in a row (a dealt card takes its place a moment before the game knows it).</summary>
        public string Tour()
        {
            string ecran;
            do
            {
                Attend(Pret, 30);
                // The second look, 150 ms later, keeps a card that has just landed from passing
                // for the player's turn.
                Thread.Sleep(150);
            }
            while (!Pret(ecran = Phone.Screen()));
            return ecran;
        }

        /// <summary>Taps the card (again while the game is not ready for it) until it leaves the hand.</summary>
        public void Joue(Ligne carte)
        {
            var temps = Stopwatch.StartNew();
            do
            {
                string ecran = Phone.Screen();
                int avant = MainJoueur(ecran).Count;
                // The card is found again by X, since its line number N can change between
                // screens.
                Phone.Tap(Cartes(ecran, Main).First(l => l.X == carte.X).N);
                // Each tap gets one second to take effect, and the taps go on for up to 10 seconds
                // in all.
                for (var attente = Stopwatch.StartNew(); attente.ElapsedMilliseconds < 1000; Thread.Sleep(50))
                    if (MainJoueur(Phone.Screen()).Count < avant) return;
            }
            while (temps.Elapsed.TotalSeconds < 10);
            Assert.Fail("the card was not played");
        }

        /// <summary>Plays the player's cards, one at each turn, until the hand is empty.</summary>
        public void JoueLaMain()
        {
            for (int n = MainJoueur(Tour()).Count; n > 0; n--)
                Joue(MainJoueur(Tour())[0]);
        }

        List<Carte> CartesDuTapis() => Activite.FindViewById<FrameLayout>(Resource.Id.tapis).Enfants.OfType<Carte>().ToList();

        /// <summary>The numbers of the computer's hand, face down on the screen.</summary>
        public List<int> NumsAdverse() => Phone.Run(() => CartesDuTapis().Where(c => c.Top == Adverse).Select(c => (int)c.Num).OrderBy(n => n).ToList());

        /// <summary>Stacks the cards now on the table, in the player's hand and in the computer's, as a dealer could.</summary>
        public void Donne(int[] tapis, int[] joueur, int[] adverse) => Phone.Run(() =>
        {
            List<Carte> cartes = CartesDuTapis();
            foreach (var (nums, rang) in new[] { (tapis, 0), (joueur, Main), (adverse, Adverse) })
            {
                // Sorted by row, then by Left, so nums follows screen order; more numbers than
                // cards in a row throws.
                List<Carte> l = cartes.Where(c => rang == 0 ? RangsTapis.Contains(c.Top) : c.Top == rang).OrderBy(c => c.Top).ThenBy(c => c.Left).ToList();
                for (int i = 0; i < nums.Length; i++)
                {
                    l[i].Num = (byte)nums[i];
                    // The computer's cards stay face down, so only their Num changes; "Faz" + n
                    // must name a Resource.Drawable field, or GetField gives null and this throws.
                    if (rang != Adverse) l[i].SetImageResource((int)typeof(Resource.Drawable).GetField("Faz" + nums[i]).GetValue(null));
                }
            }
        });

        public void Dispose() => Phone.Dispose();
    }
}
