/*
 * Checks scoring rules on hands set after the deal. Donne waits for the player's first turn,
 * pauses a second, and restacks the table and both hands with Jeu.Donne, so the plays that follow
 * are known in advance. Each test plays chosen cards and waits for the takings, table and score
 * messages the rules call for.
 */
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Ronda.Tests
{
    /// <summary>The rules the jobs rest on, on cards stacked after the deal.</summary>
    public class ReglesTests
    {
        static Jeu Donne(int[] tapis, int[] joueur, int[] adverse)
        {
            var jeu = new Jeu();
            jeu.Tour();
            Thread.Sleep(1000);
            jeu.Donne(tapis, joueur, adverse);
            return jeu;
        }

        static void Joue(Jeu jeu, int num) => jeu.Joue(Jeu.MainJoueur(jeu.Tour()).First(l => l.Num == num));

        [Fact]
        public void Prise_de_la_suite_puis_Missa_au_tapis_vide()
        {
            using Jeu jeu = Donne(new[] { 3, 4, 5, 9 }, new[] { 3, 7, 8 }, new[] { 9, 1, 2 });
            string ecran = jeu.Phone.Screen();
            int scoreJ = Jeu.Score(ecran, true), scoreA = Jeu.Score(ecran, false);
            Joue(jeu, 3);
            // The player's 3 takes 3, 4 and 5 (takings 4), leaving only the 9. The computer's 9
            // then empties the table: takings 2, plus 1 point for Missa.
            jeu.Attend(e => Jeu.Recette(e, true) == 4 && Jeu.Tapis(e).SequenceEqual(new[] { 9 }));
            ecran = jeu.Attend(e => Jeu.Recette(e, false) == 2 && Jeu.Tapis(e).Count == 0 && e.Contains("\"+1\\nMissa\""));
            Assert.Equal(scoreA + 1, Jeu.Score(ecran, false));
            Assert.Equal(scoreJ, Jeu.Score(ecran, true));
        }

        [Fact]
        public void Un_quand_on_prend_la_carte_que_l_autre_vient_de_poser()
        {
            using Jeu jeu = Donne(new[] { 1, 2, 3, 4 }, new[] { 9, 8, 5 }, new[] { 9, 5, 5 });
            string ecran = jeu.Phone.Screen();
            int scoreJ = Jeu.Score(ecran, true), scoreA = Jeu.Score(ecran, false);
            // No 9 is on the table, so the player lays it. The computer takes it at once with its
            // own 9 and scores 1 ("one").
            Joue(jeu, 9);
            ecran = jeu.Attend(e => Jeu.Recette(e, false) == 2 && e.Contains("\"+1\\none\""));
            Assert.Equal(scoreA + 1, Jeu.Score(ecran, false));

            // The computer answers the 8 by laying a 5, which the player's 5 takes at once for the
            // player's own point.
            Joue(jeu, 8);
            Joue(jeu, 5);
            ecran = jeu.Attend(e => Jeu.Recette(e, true) == 2);
            Assert.Equal(scoreJ + 1, Jeu.Score(ecran, true));
            Assert.Equal(scoreA + 1, Jeu.Score(ecran, false));
        }

        [Theory]
        [InlineData("RondaA", 3, "RondaJ", 5, true, 2, "+2\\n2 Ronda")]
        [InlineData("TringaA", 4, "TringaJ", 2, false, 10, "+10\\n2 Tringa")]
        [InlineData("RondaA", 3, "TringaJ", 6, true, 6, "+6\\n Tringa+ Ronda")]
        public void Ronda_et_Tringa_comptent_a_la_redistribution(string champA, int a, string champJ, int j, bool joueur, int points, string message)
        {
            using Jeu jeu = Donne(new[] { 1, 2, 3, 4 }, new[] { 6, 8, 10 }, new[] { 7, 9, 5 });
            Joue(jeu, 6);
            Joue(jeu, 8);
            string ecran = jeu.Tour();
            jeu.Phone.Run(() =>
            {
                // Overrides the private mark counters before the player's last card, so the redeal
                // scores from the row's values. All counters except the row's two are set to 0.
                foreach (string champ in new[] { "RondaA", "RondaJ", "TringaA", "TringaJ" })
                    typeof(MainActivity).GetField(champ, BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(jeu.Activite, (byte)(champ == champA ? a : champ == champJ ? j : 0));
            });
            int avant = Jeu.Score(ecran, joueur);
            Joue(jeu, 10);
            ecran = jeu.Attend(e => e.Contains("\"" + message + "\""), 15);
            Assert.Equal(avant + points, Jeu.Score(ecran, joueur));
        }
    }
}
