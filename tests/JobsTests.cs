/*
 * Runs each game feature end to end: every test opens MainActivity on a Phone through Jeu, drives
 * it with taps, menu picks, back, pause and resume, then checks the screen text and the log.
 * Expected values are worked out in the test from what the screen shows, such as the cards a play
 * takes or the Ronda/Tringa mark of a hand. They are then waited for with Jeu.Attend, because
 * cards move by animation and the computer plays on its own timing. Some tests set state directly
 * through Phone.Run, such as a score of 41 or cards stacked with Jeu.Donne, to reach a case
 * without playing up to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Widget;
using Xunit;

namespace Ronda.Tests
{
    /// <summary>One test a job of ../shared/DESIGN.md, through MainActivity on a Phone.</summary>
    public class JobsTests
    {
        /// <summary>
        /// Reads a name list, one name per line, from the Assets folder beside the test binaries.
        /// </summary>
        static string[] Prenoms(string liste) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Assets", liste));

        /// <summary>
        /// Counts the most copies of one number in the hand. Three gives the Tringa text, two the
        /// Ronda text, and one gives null, which stands for a hidden mark. Example: 4,4,9 gives 2
        /// and "▉▉ Ronda". The hand must not be empty, since Max throws on an empty sequence.
        /// </summary>
        static string Marque(List<int> main)
        {
            int pareilles = main.GroupBy(n => n).Max(g => g.Count());
            return pareilles == 3 ? "▉▉▉ Tringa" : pareilles == 2 ? "▉▉ Ronda" : null;
        }

        [Fact]
        public void Demarrage_donne_quatre_cartes_au_tapis_et_trois_a_chacun()
        {
            using var jeu = new Jeu();
            // Before the deal, the start dialog titled New game shows the current win score, 41 by
            // default.
            string ecran = jeu.Attend(e => e.Contains("\"New game\""), 5);
            Assert.Contains("Win score is : 41", ecran);
            Assert.Contains("menu * ≣≣ | New game | ☐  Small game  :  21 | ☑  Long game   :  41 | Share | Other apps", ecran);
            Assert.Contains("banner YOUR_BANNER_AD_UNIT_ID loaded", jeu.Journal);

            ecran = jeu.Tour();
            Assert.Contains(Jeu.Vue(ecran, "tvAdverser").Texte, Prenoms("Prenom.txt"));
            // Four distinct numbers means the opening table holds no pair.
            Assert.Equal(4, Jeu.Tapis(ecran).Distinct().Count());
            Assert.Equal(Enumerable.Repeat("DosAppcarte", 3), Jeu.Cartes(ecran, Jeu.Adverse).Select(l => l.Img));
            List<int> main = Jeu.MainJoueur(ecran).Select(l => l.Num).ToList();
            Assert.Equal(3, main.Count);
            Ligne marque = Jeu.Vue(ecran, "tvTRJ");
            // A hidden tvTRJ counts as no mark, matching the null from Marque.
            Assert.Equal(Marque(main), marque.Cache ? null : marque.Texte);

            // a Ronda (+1) or Tringa (+5) scores when the other hand has none
            string marqueA = Jeu.Vue(ecran, "tvTRA").Cache ? null : Jeu.Vue(ecran, "tvTRA").Texte;
            int Points(string m) => m == null ? 0 : m.Contains("Tringa") ? 5 : 1;
            Thread.Sleep(1500);
            ecran = jeu.Phone.Screen();
            // Each side scores its own mark only when the other side has none. Example: the player
            // has a Ronda and the computer nothing, so the player gets 1 and the computer 0. If
            // both hands are marked, both get 0.
            Assert.Equal(marqueA == null ? Points(Marque(main)) : 0, Jeu.Score(ecran, true));
            Assert.Equal(Marque(main) == null ? Points(marqueA) : 0, Jeu.Score(ecran, false));
        }

        [Fact]
        public void Carte_du_joueur_prend_la_meme_et_la_suite_ou_se_pose()
        {
            using var jeu = new Jeu();
            string ecran = jeu.Tour();
            List<int> tapis = Jeu.Tapis(ecran);
            Ligne carte = Jeu.MainJoueur(ecran).FirstOrDefault(l => tapis.Contains(l.Num)) ?? Jeu.MainJoueur(ecran)[0];
            int prises = 0;
            // A card equal to one on the table takes it and then each next number in the run. With
            // table 3,4,5,9 and card 3, removing 3 makes the takings 2 (the played card plus the
            // taken one), 4 makes 3, 5 makes 4, and the run stops at 6. A card with no match is
            // laid on the table instead.
            if (tapis.Contains(carte.Num))
                for (int n = carte.Num; tapis.Remove(n); n++) prises += prises == 0 ? 2 : 1;
            else
                tapis.Add(carte.Num);
            tapis.Sort();

            jeu.Joue(carte);
            // Waits for the animation to settle, because the table and the takings change only
            // once the card lands.
            jeu.Attend(e => Jeu.AuRepos(e) && Jeu.Tapis(e).SequenceEqual(tapis) && Jeu.Recette(e, true) == prises);
            Assert.Contains("sound click", jeu.Journal);
        }

        [Fact]
        public void Ordinateur_joue_la_carte_posee_sinon_une_du_tapis()
        {
            using var jeu = new Jeu();
            string ecran = jeu.Tour();
            List<int> adverse = jeu.NumsAdverse();
            List<int> avant = Jeu.Tapis(ecran);
            Ligne joue = Jeu.MainJoueur(ecran)[0];
            jeu.Joue(joue);
            // The table has changed but the computer still holds three cards, so only the player's
            // move has been applied.
            ecran = jeu.Attend(e => Jeu.AuRepos(e) && Jeu.Cartes(e, Jeu.Adverse).Count == 3 && !Jeu.Tapis(e).SequenceEqual(avant));
            List<int> tapis = Jeu.Tapis(ecran);
            int recette = Jeu.Recette(ecran, false);

            // The computer's card shows its face once played, which reveals its number.
            ecran = jeu.Attend(e => Jeu.Cartes(e, Jeu.Adverse).Any(l => l.Img != "DosAppcarte"));
            int carte = Jeu.Cartes(ecran, Jeu.Adverse).Single(l => l.Img != "DosAppcarte").Num;
            // If the player laid a card (not a take) and the computer holds that number, it must
            // take it. Otherwise, if any computer card matches the table, it must play one of
            // those.
            if (!avant.Contains(joue.Num) && adverse.Contains(joue.Num))
                Assert.Equal(joue.Num, carte);
            else if (adverse.Intersect(tapis).Any())
                Assert.Contains(carte, tapis);

            // Applies the same run-taking rule to the computer's card, on top of its takings from
            // before.
            int prises = 0;
            if (tapis.Contains(carte))
                for (int n = carte; tapis.Remove(n); n++) prises += prises == 0 ? 2 : 1;
            else
                tapis.Add(carte);
            tapis.Sort();
            jeu.Attend(e => Jeu.AuRepos(e) && Jeu.Cartes(e, Jeu.Adverse).Count == 2 && Jeu.Tapis(e).SequenceEqual(tapis) && Jeu.Recette(e, false) == recette + prises);
        }

        [Fact]
        public void Mains_vides_redonne_trois_cartes_a_chacun()
        {
            using var jeu = new Jeu();
            jeu.JoueLaMain();
            string ecran = jeu.Attend(e => Jeu.AuRepos(e) && Jeu.MainJoueur(e).Count == 3 && Jeu.Cartes(e, Jeu.Adverse).Count == 3, 30);
            List<int> main = Jeu.MainJoueur(ecran).Select(l => l.Num).ToList();
            Ligne marque = Jeu.Vue(ecran, "tvTRJ");
            Assert.Equal(Marque(main), marque.Cache ? null : marque.Texte);
            // After one hand each, all ten cards (four dealt to the table plus six played) are
            // either on the table or in someone's takings.
            Assert.Equal(4 + 6, Jeu.Tapis(ecran).Count + Jeu.Recette(ecran, true) + Jeu.Recette(ecran, false));
        }

        static void JoueLaDonne(Jeu jeu)
        {
            // Six hands of three cards for each side (36 cards), plus the four on the table, make
            // the 40 cards the count dialog adds up.
            for (int main = 0; main < 6; main++)
                jeu.JoueLaMain();
        }

        [Fact]
        public void Fin_du_paquet_compte_les_recettes_puis_la_pub_puis_l_ordinateur_commence()
        {
            using var jeu = new Jeu();
            JoueLaDonne(jeu);
            string ecran = jeu.Attend(e => e.Contains("\"Account\""), 30);
            string nom = Jeu.Vue(ecran, "tvAdverser").Texte;
            // Reads the "name : N" and "You : N" lines of the count dialog, where a newline
            // appears on the screen as the two characters \n.
            Match compte = Regex.Match(ecran, @"\\n" + nom + @" : (\d+).*\\n\\nYou : (\d+)");
            int a = int.Parse(compte.Groups[1].Value), j = int.Parse(compte.Groups[2].Value);
            Assert.Equal(40, a + j);
            int scoreA = Jeu.Score(ecran, false), scoreJ = Jeu.Score(ecran, true);

            ecran = jeu.Attend(e => e.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID"), 10);
            // Only takings above 20 score, and only for the side that has them. Example: 24 to 16
            // gives the computer 4 and the player 0. A 20 to 20 split gives nobody anything.
            Assert.Equal(scoreA + Math.Max(a - 20, 0), Jeu.Score(ecran, false));
            Assert.Equal(scoreJ + (a > 20 ? 0 : Math.Max(j - 20, 0)), Jeu.Score(ecran, true));

            // the next round: the computer is first, and waits for the ad to close
            jeu.Attend(e => Jeu.AuRepos(e) && Jeu.MainJoueur(e).Count == 3 && Jeu.Cartes(e, Jeu.Adverse).Count == 3 && Jeu.Tapis(e).Count == 4, 10);
            // The computer still holds three cards after two seconds, because it waits while the
            // ad is open. Back then closes the ad.
            Thread.Sleep(2000);
            Assert.Equal(3, Jeu.Cartes(jeu.Phone.Screen(), Jeu.Adverse).Count);
            jeu.Phone.Back();
            jeu.Attend(e => Jeu.Cartes(e, Jeu.Adverse).Count == 2 && !e.Contains("interstitial"), 5);
            Assert.Contains("interstitial dismissed", jeu.Journal);
        }

        [Fact]
        public void Score_de_victoire_finit_la_partie_gagnee_ou_perdue()
        {
            using var jeu = new Jeu();
            foreach (var (score, message, image) in new[] { ("scorej", "You won", "Yesso"), ("scorea", "You lost", "Nonso") })
            {
                jeu.Tour();
                Thread.Sleep(1000);
                // Sets a score text to the win score of 41 through the Resource.Id field named in
                // the row. The next scoring then ends the game.
                jeu.Phone.Run(() => jeu.Activite.FindViewById<TextView>((int)typeof(Resource.Id).GetField(score).GetValue(null)).Text = "41");
                string precedent = "";
                string ecran = jeu.Attend(e =>
                {
                    // Taps only when this screen and the one before it both show the player's
                    // turn, for the same reason Tour checks twice.
                    if (!e.Contains("\"Game over\"") && Jeu.Pret(e) && Jeu.Pret(precedent)) jeu.Phone.Tap(Jeu.MainJoueur(e)[0].N);
                    precedent = e;
                    return e.Contains("\"Game over\"");
                }, 30);
                Assert.Contains("\"" + message + "\"", ecran);
                Assert.Contains("img=" + image, ecran);
                Assert.Contains("sound " + image.ToLower(), jeu.Journal);
                Assert.Contains("\"\\nNew game ?\"", ecran);

                // OK on Game over brings back the New game dialog, which then goes away and deals.
                jeu.Phone.Tap(Jeu.Lignes(ecran).Single(l => l.Type == "Button" && l.Texte == "OK").N);
                Assert.Contains("\"New game\"", jeu.Phone.Screen());
                jeu.Attend(e => !e.Contains("\"New game\""), 5);
                // one ending, one Game over: the new game is dealt, and the old one goes no further
                Assert.DoesNotContain("Game over", jeu.Tour());
                // The journal builds up across both rows, but each row's sound name differs. One
                // match means this ending played its sound once.
                Assert.Single(Regex.Matches(jeu.Journal, "sound " + image.ToLower()));
            }
        }

        [Fact]
        public void Menu_score_partage_et_autres_applications()
        {
            using var jeu = new Jeu();
            string ecran = jeu.Tour();
            int menu = Jeu.Vue(ecran, "menu").N;
            // Menu positions as the spinner lists them: 1 New game, 2 Small game, 3 Long game, 4
            // Share, 5 Other apps.
            jeu.Phone.Pick(menu, 2);
            ecran = jeu.Attend(e => e.Contains("Win score is : 21"));
            Assert.Contains("menu * ≣≣ | New game | ☑  Small game  :  21 | ☐  Long game   :  41 |", jeu.Attend(e => e.Contains("menu *")));

            jeu.Phone.Pick(menu, 4);
            jeu.Attend(e => e.Contains("menu *"));
            Assert.Contains("intent chooser \"Ronda\": SEND text/plain SUBJECT=Ronda TEXT=Ronda  \\rhttps://play.google.com/store/apps/details?id=com.TorveLix.Ronda HTML_TEXT=True", jeu.Journal);

            jeu.Phone.Pick(menu, 5);
            // The web zone grows to 1080x1662 to show the page. Closing it shrinks the zone to 0x0
            // and removes the WebView.
            ecran = jeu.Attend(e => e.Contains("WebView page file:///android_asset/PageAutresApp.html 0,0"));
            Assert.Contains("LinearLayout id=vZonePageWeb 0,0 1080x1662", ecran);
            Assert.Contains("TextView id=tvAutresApps \"Other apps\"", ecran);
            jeu.Phone.Tap(Jeu.Vue(ecran, "BtnCloseWeb").N);
            ecran = jeu.Phone.Screen();
            Assert.Contains("LinearLayout id=vZonePageWeb 0,0 0x0", ecran);
            Assert.DoesNotContain("WebView", ecran);

            jeu.Phone.Pick(menu, 3);
            jeu.Attend(e => e.Contains("Win score is : 41"));
            Assert.Contains("menu * ≣≣ | New game | ☐  Small game  :  21 | ☑  Long game   :  41 |", jeu.Attend(e => e.Contains("menu *")));
        }

        /// <summary>A hand of cards that take nothing: six more cards on the table's free spots.</summary>
        static void PoseSixCartes(Jeu jeu)
        {
            jeu.Tour();
            // Nothing can be taken with this stacking. The player's 8, 9 and 10 and the computer's
            // 5, 6 and 7 match neither the table's 1 to 4 nor each other, so all six are laid and
            // the table reaches 10.
            jeu.Donne(new[] { 1, 2, 3, 4 }, new[] { 8, 9, 10 }, new[] { 5, 6, 7 });
            jeu.JoueLaMain();
            Assert.Equal(10, Jeu.Tapis(jeu.Tour()).Count);
        }

        [Fact]
        public void Menu_apres_21_nouveau_jeu_donne_une_seule_fois()
        {
            using var jeu = new Jeu();
            int menu = Jeu.Vue(jeu.Tour(), "menu").N;
            jeu.Phone.Pick(menu, 2);
            jeu.Attend(e => e.Contains("Win score is : 21"));
            PoseSixCartes(jeu);
            // New game in the middle of a deal: after it, the screen must show a single fresh deal
            // of 4, 3 and 3 cards, even half a second later.
            jeu.Phone.Pick(menu, 1);
            jeu.Attend(e => Jeu.MainJoueur(e).Count == 0);
            string ecran = jeu.Tour();
            Thread.Sleep(500);
            ecran = jeu.Phone.Screen();
            Assert.Equal(4, Jeu.Tapis(ecran).Count);
            Assert.Equal(3, Jeu.MainJoueur(ecran).Count);
            Assert.Equal(3, Jeu.Cartes(ecran, Jeu.Adverse).Count);
            // the spots that the last game took are free again
            PoseSixCartes(jeu);
        }

        [Fact]
        public void Bouton_son_coupe_et_remet_les_sons()
        {
            using var jeu = new Jeu();
            string ecran = jeu.Tour();
            jeu.Phone.Tap(Jeu.Vue(ecran, "imgSon").N);
            Assert.Equal("VolOff", Jeu.Vue(jeu.Phone.Screen(), "imgSon").Img);
            // Journal length here marks where to start looking for sounds played after muting.
            int debut = jeu.Journal.Length;
            jeu.Joue(Jeu.MainJoueur(ecran)[0]);
            ecran = jeu.Tour();
            Assert.DoesNotContain("sound", jeu.Journal.Substring(debut));

            jeu.Phone.Tap(Jeu.Vue(ecran, "imgSon").N);
            Assert.Equal("VolOn", Jeu.Vue(jeu.Phone.Screen(), "imgSon").Img);
            jeu.Joue(Jeu.MainJoueur(ecran)[0]);
            Assert.Contains("sound click", jeu.Journal.Substring(debut));
        }

        [Fact]
        public void Sortir_et_revenir_au_tour_de_l_ordinateur_le_fait_jouer()
        {
            using var jeu = new Jeu();
            // After the first deal's ad is closed with Back, the second round has the computer
            // playing first.
            JoueLaDonne(jeu);
            jeu.Attend(e => e.Contains("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID"), 20);
            jeu.Phone.Back();

            // the second round, the computer first: the player plays the last card of the hand, then leaves
            for (int n = 3; n > 0; n--)
                jeu.Joue(Jeu.MainJoueur(jeu.Tour())[0]);
            // Pausing on the computer's turn at the redeal holds its three cards. It plays within
            // five seconds of Resume.
            jeu.Phone.Pause();
            jeu.Attend(e => Jeu.AuRepos(e) && Jeu.MainJoueur(e).Count == 3 && Jeu.Cartes(e, Jeu.Adverse).Count == 3, 10);
            Thread.Sleep(1500);
            Assert.Equal(3, Jeu.Cartes(jeu.Phone.Screen(), Jeu.Adverse).Count);
            jeu.Phone.Resume();
            jeu.Attend(e => Jeu.Cartes(e, Jeu.Adverse).Count == 2, 5);
        }

        /// <summary>
        /// One row per phone language: dialog title, win score text, last menu item, the player's
        /// label, and the name list the opponent's name comes from.
        /// </summary>
        [Theory]
        [InlineData("fr-FR", "Nouveau jeu", "Score de victoire est de : 41", "Toi", "Prenom.txt", "Autres applications")]
        [InlineData("es-ES", "Nuevo juego", "La puntuación de victorias es : 41", "tú", "PrenomEs.txt", "Otras aplicaciones")]
        [InlineData("ar-MA", "طَرح جدِيد", "الفوز على 41 نقطة", "انت", "PrenomAr.txt", "تطبيقات أخرى")]
        public void Langue_du_telephone(string locale, string titre, string corps, string joueur, string liste, string autres)
        {
            using var jeu = new Jeu(locale);
            string ecran = jeu.Attend(e => e.Contains("\"" + titre + "\""), 5);
            Assert.Contains(corps, ecran);
            Assert.EndsWith("| " + autres, Jeu.Vue(ecran, "menu").Texte);
            Assert.Equal(joueur, Jeu.Vue(ecran, "tvJoueur").Texte);
            ecran = jeu.Tour();
            Assert.Contains(Jeu.Vue(ecran, "tvAdverser").Texte, Prenoms(liste));
        }
    }
}
