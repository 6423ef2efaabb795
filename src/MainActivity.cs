/*
 * Runs a card game against a computer opponent, keeping all table state in this activity's fields
 * and animating every move with async loops that step view margins. NouveauJeu deals four table
 * cards and three per hand from a 40-card deck. A tap or ApplicationJoue sends a card through
 * ChercheDansKaa, which either captures the matching table card plus any consecutive run, or drops
 * the card into a free slot. The animation methods then pass the turn, score pairs and triples
 * when both hands are empty, and call FinTafrikaa when the deck runs out. Turn order rests on the
 * flags DejaCliquer, Stop, Fin and Pub, not on awaiting the async void methods.
 */
using System.Collections.Generic;
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using System.Drawing;
using System.IO;
using Android.Views.Animations;
using System.Threading;
using System.Threading.Tasks;
using Android.Gms.Ads;
using Android.Gms.Ads.Interstitial;
using Color = Android.Graphics.Color;
using Point = System.Drawing.Point;
using Orientation = Android.Widget.Orientation;

namespace Ronda
{
    [Activity(Label = "@string/app_name", MainLauncher = true)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Static reference to the running activity. Recette reads its asset manager from it and
        /// the interstitial callback shows the ad over it, so OnCreate assigns it before any
        /// Recette is built.
        /// </summary>
        public static MainActivity instance;
        
        /// <summary>
        /// True while the player's hand is being dealt and the player leads. CliquerCarteJoueur
        /// ignores taps until PlaceCarteSurMainJoueur lands the third card and clears it.
        /// </summary>
        private bool Stop = false;
        private int ScreenWidth;
        private int ScreenHeigth;
        /// <summary>
        /// Board height, card height and card width in pixels, all derived once in LesMesures.
        /// Every slot coordinate and animation target depends on them.
        /// </summary>
        private int TapisHeigth;
        private int CarteHeigth;
        private int CarteWidth;
        
        
        /// <summary>
        /// Turn lock. While it is true, taps on hand cards are ignored. It is set when the player
        /// taps or when the opponent leads, and cleared once the opponent's move has finished
        /// animating.
        /// </summary>
        private bool DejaCliquer;
        /// <summary>
        /// Side that captured last: 'J' for the player, 'A' for the opponent. It is never reset to
        /// 'X', so after the first capture it always names a side. When the deck and both hands are
        /// empty, the cards left on the table go to this side's pile.
        /// </summary>
        private char LR = 'X';
        
       /// <summary>
       /// Twelve table slots in three rows of four, built once by PositionSurKaa. Each slot's Libre
       /// flag must be true exactly when no table card occupies it.
       /// </summary>
       private List<PositionKaa> CollecPositionKaa = new List<PositionKaa>();
       /// <summary>
       /// Three slot positions for each hand. The player's row is at the bottom and the opponent's
       /// at the top.
       /// </summary>
       private List<Point> CollecPositionMainJ = new List<Point>();
       private List<Point> CollecPositionMainA = new List<Point>();

       /// <summary>
       /// Announcement state for the current hand. 0 means none; otherwise the field holds the card
       /// number of the pair (Ronda) or triple (Tringa). TraitementRondaTringa compares these
       /// numbers when both sides hold one.
       /// </summary>
       private byte RondaJ = 0;
       private byte RondaA = 0;
       private byte TringaJ = 0;
       private byte TringaA = 0;
      
       /// <summary>
       /// Target score, 21 or 41 as chosen in the menu. Every scoring site compares both scores
       /// against it with &gt;= and calls FinDePartie.
       /// </summary>
       private byte VictoirScore = 41;
       private Random Hasard = new Random();
       /// <summary>
       /// Opponent name drawn from a bundled name list by AffecteAdverse. It appears in the
       /// leftover, round summary and game-over messages.
       /// </summary>
       private string Adverser = "";
       /// <summary>
       /// Side that leads the current deal: 'J' for the player, 'A' for the opponent. NouveauJeu
       /// sets 'J', and FinTafrikaa alternates it after every exhausted deck.
       /// </summary>
       private char LePremier = 'J';
       
       /// <summary>
       /// Language code: 'E', 'F', 'S' or 'A'. Besides choosing strings, 'A' makes every positioned
       /// view use left gravity so margins stay measured from the left edge.
       /// </summary>
       private char Langue = 'E';
       private Spinner SpinnerMenu;
       
       private TextView flecheJ;
       private TextView flecheA;
       private TextView tvAdverser;
       
       private TextView tvRchamA;
       private TextView tvRchamJ;
       
       private TextView tvJoueur;
       private LinearLayout ZonePageWeb;
       
       private LinearLayout PlacePageWeb;
       
       /// <summary>
       /// True between OnPause and OnResume. While it is set, DistributionMainApp does not start
       /// the opponent's opening move.
       /// </summary>
       private bool Pub = false;
       /// <summary>
       /// Set when a game ends or a new one is requested from the menu. Clicks, ApplicationJoue and
       /// the end-of-hand handlers stop acting while it is true; NouveauJeu clears it at the end of
       /// its setup.
       /// </summary>
       private bool Fin = false;
       private Button BtnCloseWeb;
        
       private TextView tvRTJ;
       private TextView tvRTA;

       private LinearLayout GrillePub;
       private LinearLayout GrilleMenu;
       private FrameLayout LeTapis;
       
       private LinearLayout JoueurZone;
       private LinearLayout AppZone;
       
       /// <summary>
       /// View used as the draw pile marker at the left middle of the board. Dealt cards start
       /// their animation from its position, and it is hidden once the deck is empty.
       /// </summary>
       private Recette MyTafrika;
       /// <summary>
       /// Capture piles of the opponent and the player. Their LeText holds the number of captured
       /// cards, which FinTafrikaa turns into points above 20.
       /// </summary>
       private Recette AppRecette;
       private Recette JoueurRecette;

       private TextView JScore; 
       private TextView AScore; 
        private ImageButton BtnSon;
       
        private TextView tvAutresApps;
        public static InterstitialAd interstitialAd;

       /// <summary>
       /// Undealt deck. ChargerLesCartes fills it with 40 entries and every deal removes the
       /// entries it draws, so its count tells whether another deal or a round end follows.
       /// </summary>
       private List<LesCartes> CollecTotalCarte = new List<LesCartes>();
       /// <summary>
       /// Card views currently on the table. Captures remove from it; dropped cards are added to
       /// it.
       /// </summary>
       private List<Carte> CollecKaa = new List<Carte>();
       private List<Carte> CollecMainJoueur = new List<Carte>();
       private List<Carte> CollecMainApp = new List<Carte>();
       
       private bool Son = true;
       /// <summary>
       /// Number of the last card dropped onto the table without a capture, or 0 for none.
       /// Capturing a card with this number earns an extra point. Captures and each opponent deal
       /// reset it.
       /// </summary>
       private byte LastCard = 0;

       /// <summary>
       /// Marks the activity as paused so DistributionMainApp does not start the opponent's move
       /// while the screen is not in front, for example behind the interstitial requested by
       /// FinTafrikaa.
       /// </summary>
       protected override void OnPause()
       {
            base.OnPause();
            Pub = true;
        }

       /// <summary>
       /// Clears the pause flag. When the opponent leads and the player is locked out, it starts
       /// the opponent's move that DistributionMainApp may have skipped while Pub was true. The
       /// check runs 500 ms after resuming. On first launch LePremier is 'J', so nothing is
       /// started.
       /// </summary>
       protected async override void OnResume()
       {
            base.OnResume();
            Pub = false;
            if (LePremier == 'A')
            {
                await Task.Delay(500);
                if (DejaCliquer == true)
                {
                    ApplicationJoue();
                }
            }
       }

      protected override void OnCreate(Bundle savedInstanceState)
      {
         base.OnCreate(savedInstanceState);  

           SetContentView(Resource.Layout.Main1);

            // Must be assigned before the Recette constructors below run, because Recette's static
            // asset manager is read from this field.
            instance = this;
            // Raw pixel dimensions of the display. LesMesures and the message panels size
            // everything from them.
            ScreenWidth = Resources.DisplayMetrics.WidthPixels;
            ScreenHeigth = Resources.DisplayMetrics.HeightPixels;
            GrillePub = FindViewById<LinearLayout>(Resource.Id.glpub);
            GrilleMenu = FindViewById<LinearLayout>(Resource.Id.glmenu);
            LeTapis = FindViewById<FrameLayout>(Resource.Id.tapis);
            AppZone = FindViewById<LinearLayout>(Resource.Id.vAppZone);
            tvRTA = FindViewById<TextView>(Resource.Id.tvTRA);
            tvRTJ = FindViewById<TextView>(Resource.Id.tvTRJ);
            SpinnerMenu = FindViewById<Spinner>(Resource.Id.menu);
            JoueurZone = FindViewById<LinearLayout>(Resource.Id.vJouzoneinfo);
            AScore = FindViewById<TextView>(Resource.Id.scorea);
            JScore = FindViewById<TextView>(Resource.Id.scorej);
            flecheA = FindViewById<TextView>(Resource.Id.Fleche1);
            flecheJ = FindViewById<TextView>(Resource.Id.Fleche2);
            tvAdverser = FindViewById<TextView>(Resource.Id.tvAdverser);
            BtnSon= FindViewById<ImageButton>(Resource.Id.imgSon);
            BtnSon.Click += BtnSon_Click;
     
            BtnCloseWeb = FindViewById<Button>(Resource.Id.BtnCloseWeb);
            BtnCloseWeb.Click += BtnCloseWeb_Click;
            tvRchamA = FindViewById<TextView>(Resource.Id.tvRchamA);
            tvRchamJ = FindViewById<TextView>(Resource.Id.tvRchamB);
            tvJoueur = FindViewById<TextView>(Resource.Id.tvJoueur);
            ZonePageWeb = FindViewById<LinearLayout>(Resource.Id.vZonePageWeb);
            PlacePageWeb = FindViewById<LinearLayout>(Resource.Id.vPlacePageWeb);
            tvAutresApps= FindViewById<TextView>(Resource.Id.tvAutresApps);

            // Three separate Recette views: one marks the draw pile and the other two count each
            // side's captures.
            MyTafrika = new Recette(this);
            AppRecette = new Recette(this);
            JoueurRecette = new Recette(this);
           
            // ChoixLangue runs first because Langue decides the menu text in ListMenu and the left
            // gravity in LesMesures. LesMesures must precede the three Position methods, which
            // read CarteWidth, CarteHeigth and TapisHeigth.
            ChoixLangue();
            ListMenu(VictoirScore);
            PubBanner();
            LesMesures();
            PositionSurKaa();
            PositionMainJoueur();
            PositionMainApp();
            // NouveauJeu needs the slot lists filled, since ZoneDeJeu reads the first opponent
            // hand slot.
            NouveauJeu();
        }
        /// <summary>
        /// Closes the other-apps page. It collapses the container to zero size, as in LesMesures,
        /// and discards the WebView, so each opening from the menu adds a new one.
        /// </summary>
        private void BtnCloseWeb_Click(object sender, EventArgs e)
        {
            LinearLayout.LayoutParams ML = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            ML.Width = 0;
            ML.Height = 0;
            ZonePageWeb.LayoutParameters = ML;
            PlacePageWeb.RemoveAllViews();
        }
        /// <summary>
        /// Toggles sound and swaps the button icon. Every playback site in this class checks Son
        /// before creating a MediaPlayer.
        /// </summary>
        private void BtnSon_Click(object sender, EventArgs e)
        {
            if (Son == true)
            {
                Son = false;
                BtnSon.SetImageResource(Resource.Drawable.VolOff);
            }
            else
            {
                Son = true ;
                BtnSon.SetImageResource(Resource.Drawable.VolOn);
            }
        }
        /// <summary>
        /// Starts a new game. It shows a banner with the target score, then after 3 s picks an
        /// opponent name and resets scores, announcements, piles and table slots. It then rebuilds
        /// the board and deals the table, the opponent's hand and the player's hand with short
        /// pauses. The player always leads the first deal. Fin is cleared only at the very end, so
        /// when a caller has set it, opponent moves and taps stay refused during the whole setup.
        /// </summary>
        private async void NouveauJeu()
        {
            // Clears the previous board so the banner is shown on an empty board.
            LeTapis.RemoveAllViews();
            string Titre = "New game";
            string Body = "Win score is : " + VictoirScore.ToString() + "\n\n\nWait please...";
            if (Langue == 'F')
            {
                Titre = "Nouveau jeu";
                Body = "Score de victoire est de : " + VictoirScore.ToString() + "\n\n\nPatientez....";
            }
            else if (Langue == 'S')
            {
                Titre = "Nuevo juego";
                Body = "La puntuación de victorias es : " + VictoirScore.ToString() + "\n\n\nEspera, por favor....";
            }
            else if (Langue == 'A')
            {
                Titre = "طَرح جدِيد";
                Body = "الفوز على " + VictoirScore.ToString() + " نقطة \n\n\nتحميل....";
            }

            // GrandMessage is async void and returns at its first await, so the banner stays up
            // while this method waits 3 s.
            GrandMessage(Titre, Body);
            await Task.Delay(3000);
            // Reads a bundled asset twice to pick a random name. This runs on every new game, so
            // the opponent can change between games.
            AffecteAdverse();
            // The player leads, so taps are allowed as soon as the hand has landed and Stop is
            // cleared.
            DejaCliquer = false;
            AScore.Text = "0";
            JScore.Text = "0";
            // The player leads the first deal; FinTafrikaa flips this after each exhausted deck.
            LePremier = 'J';
            AppRecette.LeText = "0";
            JoueurRecette.LeText = "0";
            CollecKaa.Clear();
            // Every slot is freed, because CollecPositionKaa is built once in OnCreate and
            // otherwise keeps the occupancy of the previous game.
            for (byte i = 0; i <= CollecPositionKaa.Count - 1; i++)
            {
                CollecPositionKaa[i].Libre = true;
            }
            CollecMainApp.Clear();
            CollecMainJoueur.Clear();
            RondaA = 0;
            RondaJ = 0;
            TringaA = 0;
            TringaJ = 0;
            LastCard = 0;
            tvRTA.Visibility = ViewStates.Invisible;
            tvRTJ.Visibility = ViewStates.Invisible;
            // This second clear removes the banner and any leftover card views before the board is
            // rebuilt.
            LeTapis.RemoveAllViews();
            
            // Emptied before ChargerLesCartes appends, so the deck holds exactly 40 entries.
            CollecTotalCarte.Clear();
            ZoneDeJeu();
            // The three pile views were detached by RemoveAllViews and are re-added after the hand
            // backgrounds from ZoneDeJeu, so they are drawn above them.
            LeTapis.AddView(MyTafrika);
            LeTapis.AddView(AppRecette);
            LeTapis.AddView(JoueurRecette);
            // Capture piles stay hidden until their first capture, when DeplacerVersLaRecette
            // shows them.
            AppRecette.Visibility = ViewStates.Invisible;
            JoueurRecette.Visibility = ViewStates.Invisible;
            ChargerLesCartes();

            MyTafrika.Visibility = ViewStates.Visible;
            // Dealing order: table, then opponent, then player, with pauses so each group's
            // animation starts separately. The player is dealt last, so DistributionMainJoueur
            // sets Stop until the third card lands.
            await Task.Delay(200);
            DistributionKaa();
            await Task.Delay(400);
            DistributionMainApp();
            await Task.Delay(400);
            DistributionMainJoueur();
            await Task.Delay(700);
            // Scores announcements held by only one side right after the deal. Announcements held
            // by both sides wait for TraitementRondaTringa.
            RondaOuTringaSeul();
            Fin = false;
        }
        /// <summary>
        /// Adds two background panels: one behind the opponent's hand at the top and one behind the
        /// player's hand at the bottom, each three cards plus padding wide. Their left edge comes
        /// from the first opponent hand slot, so PositionMainApp must have run. Example: with
        /// CarteWidth 216 and CarteHeigth 306, each panel is 3 × 226 = 678 px wide and 336 px high.
        /// </summary>
        private void ZoneDeJeu()
        {
            LinearLayout LeRondajeu = new LinearLayout(this);
            FrameLayout.LayoutParams FLRJ = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            // A FrameLayout child with no gravity is placed from the layout's start edge, which is
            // the right side in a right-to-left layout. Forcing Left keeps LeftMargin measured
            // from the left in Arabic. Every positioned view below repeats this test.
            if (Langue == 'A')
            {
                FLRJ.Gravity = GravityFlags.Left;
            }
            // Starts 10 px left of the first hand slot, so the panel brackets the three cards with
            // padding on both sides.
            FLRJ.LeftMargin = CollecPositionMainA[0].X - 10;
            FLRJ.TopMargin = -1;
            FLRJ.Width = 3 * (CarteWidth + 10);
            FLRJ.Height = CarteHeigth + 30;
            LeRondajeu.LayoutParameters = FLRJ;
            LeRondajeu.SetBackgroundResource(Resource.Drawable.zonejeu);
            LeTapis.AddView(LeRondajeu);

            LinearLayout LeTringajeu = new LinearLayout(this);
            FrameLayout.LayoutParams FLTJ = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

            if (Langue == 'A')
            {
                FLTJ.Gravity = GravityFlags.Left;
            }
            FLTJ.LeftMargin = CollecPositionMainA[0].X - 10;
            // Puts the panel's bottom edge on the board's bottom. Example: TapisHeigth 1838 and
            // CarteHeigth 306 give a top of 1502, and 1502 + 336 = 1838.
            FLTJ.TopMargin = (TapisHeigth - CarteHeigth) - 30;
            FLTJ.Width = 3 * (CarteWidth + 10);
            FLTJ.Height = CarteHeigth + 30;
            LeTringajeu.LayoutParameters = FLTJ;
            LeTringajeu.SetBackgroundResource(Resource.Drawable.zonejeu);
            LeTapis.AddView(LeTringajeu);
        }
        /// <summary>
        /// Awards an announcement right after a deal when only one side holds one. A triple alone
        /// is worth 5 points and a pair alone 1; all four announcement fields are then reset. When
        /// both sides hold something, it returns at once and leaves the fields for
        /// TraitementRondaTringa at the end of the hand. Example: RondaJ = 7 with the rest 0 gives
        /// the player +1.
        /// </summary>
        private async void RondaOuTringaSeul()
        {
            // These four tests cover every case where both sides announced: pair and pair, pair
            // against triple both ways, and triple and triple.
            if (RondaA != 0 & RondaJ != 0) { return; }
            if (RondaA != 0 & TringaJ != 0) { return; }
            if (RondaJ != 0 & TringaA != 0) { return; }
            if (TringaA != 0 & TringaJ != 0) { return; }
            await Task.Delay(500);
            
            string StrRonda = " Ronda";
            if (Langue == 'A') { StrRonda = " روندَة"; }
            string StrTringa = " Tringa";
            if (Langue == 'A') { StrTringa = " ترِينڭة"; }

            // Reached only when the opponent holds nothing, because the early returns already
            // covered every case of a player triple with an opponent announcement. The same holds
            // for the mirrored opponent branch below.
            if (TringaJ != 0)
            {
                if (TringaA == 0 & RondaA == 0)
                {
                    PetitMessage(true, "+5\n" + StrTringa, 'R');
                    // Scores are stored only as TextView text: each scoring site parses the text,
                    // adds its points and writes the result back. Example: "12" plus a triple
                    // becomes "17".
                    JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 5);
                    TringaA = RondaJ = TringaJ = RondaA = 0;
                }
            }
            else if (TringaA != 0)
            {
                if (TringaJ == 0 & RondaJ == 0)
                {
                    PetitMessage(false, "+5\n" + StrTringa, 'R');
                    AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 5);
                    TringaA = RondaJ = TringaJ = RondaA = 0;
                }
            }
            else if (RondaJ != 0 & RondaA == 0)
            {
                PetitMessage(true, "+1\n" + StrRonda, 'R');
                JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 1);
                TringaA = RondaJ = TringaJ = RondaA = 0;
            }
            else if (RondaJ == 0 & RondaA != 0)
            {
                PetitMessage(false, "+1\n" + StrRonda, 'R');
                AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 1);
                TringaA = RondaJ = TringaJ = RondaA = 0;
            }
            
            // Announcement points alone can reach the target, so victory is checked here as well.
            if (Convert.ToByte(AScore.Text) >= VictoirScore | Convert.ToByte(JScore.Text) >= VictoirScore)
            {
                FinDePartie();
            }
        }
        /// <summary>
        /// OK button of the game-over panel. The button's parent is that panel, which is removed
        /// before NouveauJeu starts the next game.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            LeTapis.RemoveView((LinearLayout)btn.Parent);
            NouveauJeu();
        }
        /// <summary>
        /// Dispatches spinner entries by item id, which for an ArrayAdapter equals the position in
        /// the list built by ListMenu: 1 new game, 2 target 21, 3 target 41, 4 share, 5 other apps.
        /// Id 0 is the header row and matches no branch. The selection is reset to the header
        /// afterwards, so choosing the same entry again raises the event again.
        /// </summary>
        private void ListMenu_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (SpinnerMenu.SelectedItemId == 1)
            {
                // Fin is raised first, so ApplicationJoue, taps and the end-of-hand handlers
                // refuse to act until NouveauJeu clears it after its new deal.
                Fin = true;
                NouveauJeu();
            }

            else if (SpinnerMenu.SelectedItemId == 2)
            {
                // Choosing the target already in force does nothing. Otherwise the menu is rebuilt
                // to move the check box and a new game starts with the new target.
                if (VictoirScore == 21) { return; }             
                VictoirScore = 21;          
                ListMenu(VictoirScore);
                NouveauJeu();
            }

            else if (SpinnerMenu.SelectedItemId == 3)
            {
                if (VictoirScore == 41) { return; }
                VictoirScore = 41;
                ListMenu(VictoirScore);
                NouveauJeu();
            }

            else if (SpinnerMenu.SelectedItemId == 4)
            {
                // Opens the system share chooser with a short plain-text message about the game.
                Intent emailIntent = new Intent(Intent.ActionSend);
                emailIntent.PutExtra(Intent.ExtraSubject, "Ronda");
                emailIntent.PutExtra(Intent.ExtraText, "Ronda  \rhttps://play.google.com/store/apps/details?id=com.TorveLix.Ronda");
                emailIntent.PutExtra(Intent.ExtraHtmlText, true);
                emailIntent.SetType("text/plain");
                StartActivity(Intent.CreateChooser(emailIntent, "Ronda"));
            }
         
            else if (SpinnerMenu.SelectedItemId == 5)
            {

                // The panel's header shows the text of the chosen menu entry.
                tvAutresApps.Text = Convert.ToString(SpinnerMenu.GetItemAtPosition(e.Position));
                LinearLayout.LayoutParams ML = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                ML.Width = ScreenWidth ;
                // The web panel spans the full width and the board height plus a tenth of the
                // screen. Example: ScreenHeigth 2400 and TapisHeigth 1838 give 2078 px.
                // BtnCloseWeb_Click shrinks it back to zero.
                ML.Height = TapisHeigth + (ScreenHeigth / 10);
                ZonePageWeb.LayoutParameters = ML;
                WebView webView = new WebView(this);
                // Loads a page bundled in the app's assets.
                webView.LoadUrl("file:///android_asset/PageAutresApp.html");
                PlacePageWeb.AddView(webView);
            }
            // Resetting to the header raises ItemSelected again with id 0, which matches none of
            // the branches above.
            SpinnerMenu.SetSelection(0);
        }
        /// <summary>
        /// Shows a centred panel, three quarters of the screen wide, with a gold title in the
        /// bundled font and white body text, then removes it after 4 s. It is async void, so
        /// callers continue at once and add their own delays when they must wait for it.
        /// </summary>
        private async void GrandMessage(string titre, string str)
        {
            FrameLayout.LayoutParams LayoutroundFrame = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            LinearLayout.LayoutParams FLText = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // Example: ScreenWidth 1080 gives an 810 px wide panel.
            LayoutroundFrame.Width = 3 * ScreenWidth / 4;
            LayoutroundFrame.Gravity = GravityFlags.Center;
            LinearLayout BigMsg = new LinearLayout(this);
            BigMsg.Orientation = Orientation.Vertical;
            BigMsg.SetBackgroundResource(Resource.Drawable.colorframe2);
            TextView tvTitre = new TextView(this);
            tvTitre.Gravity = GravityFlags.Center;
            tvTitre.Text = titre;
            tvTitre.SetTextColor(Color.Gold);
            tvTitre.TextSize = 36;
            // The font is loaded from assets on every call.
            Typeface MyTipo = Typeface.CreateFromAsset(this.Assets, "AGENCYR.TTF");
            tvTitre.Typeface = MyTipo;
            TextView tvStr = new TextView(this);
            FLText.MarginStart = 35;
            tvStr.SetTextColor(Color.White);
            tvStr.LayoutParameters = FLText;
            tvStr.Text = "\n" + str + "\n";
            tvStr.TextSize = 22;
            BigMsg.AddView(tvTitre);
            BigMsg.AddView(tvStr);
            BigMsg.LayoutParameters = LayoutroundFrame;
            BigMsg.BringToFront();
            LeTapis.AddView(BigMsg);
            // The panel lives for 4 s regardless of what happens on the board meanwhile.
            await Task.Delay(4000);
            LeTapis.RemoveView(BigMsg);
        }
        /// <summary>
        /// Maps the first two letters of the UI culture name to Langue: "fr" gives F, "ar" and "fa"
        /// both give A with the Arabic labels, "es" gives S, and anything else gives E. English
        /// keeps the labels defined in the layout; only the other branches overwrite them.
        /// </summary>
        private void ChoixLangue()
        {
            // The culture is converted to its name string and compared by its two-letter prefix,
            // so regional variants such as a French-Canadian culture also select French.
            if (Convert.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture).Substring(0, 2) == "fr")
            {
                Langue = 'F';
                tvJoueur.Text = "Toi";
            }
            else if(Convert.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture).Substring(0, 2) == "ar")
            {
                Langue = 'A';
                tvRchamA.Text = " : رشم ";
                tvRchamJ.Text = " : رشم ";
                tvJoueur.Text = "انت";        
            }

            else if (Convert.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture).Substring(0, 2) == "fa")
            {
                Langue = 'A';
                tvRchamA.Text = " : رشم ";
                tvRchamJ.Text = " : رشم ";
                tvJoueur.Text = "انت";
            }
            else if (Convert.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture).Substring(0, 2) == "es")
            {
                Langue = 'S';
                tvJoueur.Text = "tú";
            }
            else
            {
                Langue = 'E';
            }
        }
        /// <summary>
        /// Shows a small box on the left edge near the scoring side, a fifth of the screen wide and
        /// half a card high, then removes it after 2 s. C selects the style: 'R' is gold with no
        /// offset and no sound, 'M' is white, shifted half a card toward the centre and plays a
        /// sound, 'B' is green-yellow and plays a sound. Any other value gets the default colour
        /// and no shift.
        /// </summary>
        private async void PetitMessage(bool Joueur, string str,char C)
        {
            LinearLayout BoiteMsg = new LinearLayout(this);
            BoiteMsg.SetGravity(GravityFlags.Center);
            TextView tvPetitJoueur = new TextView(this);
            tvPetitJoueur.Text = str;
            BoiteMsg.AddView(tvPetitJoueur);
            
            FrameLayout.LayoutParams PMsg = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { PMsg.Gravity = GravityFlags.Left; }
            // Example: ScreenWidth 1080 and CarteHeigth 306 give a 216 × 153 box, because 2 * 306
            // / 4 truncates to 153.
            PMsg.Width = ScreenWidth / 5;
            PMsg.Height = 2 * CarteHeigth / 4;
            PMsg.LeftMargin = 6;
            int DePls = 0;
            // DePls moves the 'M' box away from the edge so it does not cover an 'R' or 'B' box
            // shown at the same moment for the same side.
            if (C == 'R')
            {
                DePls = 0;
                tvPetitJoueur.SetTextColor(Color.Gold);
            }
            else if (C == 'M')
            {
                DePls = 2 * CarteHeigth / 4;
                tvPetitJoueur.SetTextColor(Color.White);
                if (Son == true)
                {
                    MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.cow);
                    mediaPlayer1.Start();
                    mediaPlayer1.Dispose();
                }
            }
            
            else if (C == 'B')
            {
                DePls = 0;
                tvPetitJoueur.SetTextColor(Color.GreenYellow);
                if (Son == true)
                {
                    MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.ronda);
                    mediaPlayer1.Start();
                    mediaPlayer1.Dispose();
                }
            }

            if (Joueur == true)
            {               
                // Player boxes sit above the bottom edge and opponent boxes below the top.
                // Example: TapisHeigth 1838 and CarteHeigth 306 give 1675 for the player ('M':
                // 1522) and 10 for the opponent ('M': 163).
                PMsg.TopMargin = TapisHeigth - (2*CarteHeigth /4) - 10 - DePls;
            }
            else
            {
                PMsg.TopMargin = 10 + DePls;
            }
            BoiteMsg.LayoutParameters = PMsg;
            BoiteMsg.SetBackgroundResource(Resource.Drawable.colorframe2);
            BoiteMsg.BringToFront();
            LeTapis.AddView(BoiteMsg);
            await Task.Delay(2000);
            LeTapis.RemoveView(BoiteMsg);
        }
        /// <summary>
        /// Deals four face-up cards into the middle row of table slots, indices 4 to 7. The redraw
        /// loop rejects any card whose number is already among those dealt, so the opening table
        /// never holds two cards of the same number. Each chosen entry is removed from
        /// CollecTotalCarte, and nb tracks the shrinking count so Next stays in range.
        /// </summary>
        private void DistributionKaa()
        {
            int randomNumber = 0;
            int nb = CollecTotalCarte.Count;
            List<int> Dejamemoriser = new List<int>();
            for (byte i = 4; i <= 7; i++)
            {
                do
                {
                    // Retries until the drawn number is new. With four picks from ten numbers,
                    // each present four times, a valid card always exists.
                    randomNumber = Hasard.Next(nb);
                }
                while (Dejamemoriser.Contains(CollecTotalCarte[randomNumber].Num));
                // A new view is built for each dealt card; the deck entry carries only number and
                // type.
                Carte MyCarte = new Carte(this);
                 
                MyCarte.Num = CollecTotalCarte[randomNumber].Num;
                MyCarte.Type = CollecTotalCarte[randomNumber].Type;
                MyCarte.IndicePositionKaa = i;
                AffecterImage(MyCarte, CollecTotalCarte[randomNumber].Num, CollecTotalCarte[randomNumber].Type);
                PlaceCarteSurKaa(MyCarte, i);
                Dejamemoriser.Add(CollecTotalCarte[randomNumber].Num);
                CollecKaa.Add(MyCarte);
                // Removing by index right after reading keeps the entry from being dealt again.
                // Example: a deck of 40 becomes 36 after this method.
                CollecTotalCarte.RemoveAt(randomNumber);
                nb -= 1;          
            }
        }
        /// <summary>
        /// Deals three face-up, tappable cards to the player's hand and records a pair or triple in
        /// RondaJ or TringaJ. When the player leads, Stop blocks taps and the arrow stays hidden
        /// until PlaceCarteSurMainJoueur lands the third card. When the deck runs out, the pile
        /// marker is hidden.
        /// </summary>
        private void DistributionMainJoueur()
        {
            if(LePremier == 'J')
            {
                Stop = true;
                flecheJ.Visibility = ViewStates.Invisible;
            }

            int randomNumber = 0;
            int nb = CollecTotalCarte.Count;
            if (Son == true)
            {
                MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.eat3);
                mediaPlayer1.Start();
                mediaPlayer1.Dispose();
            }
            for (byte i = 0; i <= 2; i++)
            {                
               // Unlike DistributionKaa, any card may be drawn here, so a hand can hold repeated
               // numbers, which is what the announcement tests below detect.
               randomNumber = Hasard.Next(nb);               
               Carte MyCarte = new Carte(this);
               MyCarte.Num = CollecTotalCarte[randomNumber].Num;
               MyCarte.Type = CollecTotalCarte[randomNumber].Type;
               // 20 lies outside the slot indices 0 to 11 and marks a card that is in a hand
               // rather than on the table.
               MyCarte.IndicePositionKaa = 20;
               AffecterImage(MyCarte, CollecTotalCarte[randomNumber].Num, CollecTotalCarte[randomNumber].Type);
               PlaceCarteSurMainJoueur(MyCarte, i);
                // Only player cards get a click handler; opponent cards are played by
                // ApplicationJoue.
                MyCarte.Click += new EventHandler(CliquerCarteJoueur);
                CollecMainJoueur.Add(MyCarte);
               CollecTotalCarte.RemoveAt(randomNumber);
               nb -= 1;
            }          
            // Tests for a triple first. A pair is then found by comparing card 0 with card 1 or
            // card 2, recording card 0's number, and finally card 1 with card 2, recording card
            // 2's number. Example: 5, 9, 9 gives RondaJ = 9; 4, 4, 4 gives TringaJ = 4. The
            // opponent's deal uses the same tests.
            if (CollecMainJoueur[0].Num == CollecMainJoueur[1].Num & CollecMainJoueur[2].Num == CollecMainJoueur[1].Num)
            {
                TringaJ = CollecMainJoueur[0].Num;
                if (Langue == 'A')
                {
                    tvRTJ.Text = "▉▉▉ ترِينڭة";
                }
                else
                {
                    tvRTJ.Text = "▉▉▉ Tringa";
                }
                tvRTJ.Visibility = ViewStates.Visible;
            }
            else if (CollecMainJoueur[0].Num == CollecMainJoueur[1].Num | CollecMainJoueur[0].Num == CollecMainJoueur[2].Num)
            {
                RondaJ = CollecMainJoueur[0].Num;
                if (Langue == 'A')
                {
                    tvRTJ.Text = "▉▉ روندَة";
                }
                else
                {
                    tvRTJ.Text = "▉▉ Ronda";
                }
                tvRTJ.Visibility = ViewStates.Visible;
            }
            else if (CollecMainJoueur[2].Num == CollecMainJoueur[1].Num)
            {
                RondaJ = CollecMainJoueur[2].Num;
                if (Langue == 'A')
                {
                    tvRTJ.Text = "▉▉ روندَة";
                }
                else
                {
                    tvRTJ.Text = "▉▉ Ronda";
                }
                tvRTJ.Visibility = ViewStates.Visible;
            }
            // The pile marker disappears once the last cards are dealt.
            if (CollecTotalCarte.Count == 0)
            {
                MyTafrika.Visibility = ViewStates.Invisible;
            }
        }
        /// <summary>
        /// Appends to MyList, in ascending order, the table cards that continue an unbroken run
        /// starting at NumPlusUn, stopping at the first missing number. Example: with a table of 3,
        /// 4, 5 and 7 and NumPlusUn 4, it collects 4 and 5, finds no 6 and stops. For each number,
        /// only the first table card in list order is taken.
        /// </summary>
        private void Suivie(byte NumPlusUn,List<Carte> MyList)
        {
            bool Trouver = true;
            while (Trouver)
            {
                Trouver = false;
                for (byte i = 0; i <= CollecKaa.Count - 1; i++)
                {
                    if (NumPlusUn == CollecKaa[i].Num)
                    {
                        MyList.Add(CollecKaa[i]);
                        // After a hit the scan restarts from the top of the table for the next
                        // number, so the table order does not matter.
                        NumPlusUn = Convert.ToByte(NumPlusUn + 1);
                        Trouver = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Resolves a played card against the table. On a match it first awards 1 point when the
        /// card's number equals LastCard, the previous card dropped without a capture. It then
        /// collects the following run with Suivie, animates the capture and resets LastCard. With
        /// no match, the card goes face-up into a random free slot, joins CollecKaa, becomes
        /// untappable and is remembered in LastCard. The caller removes the card from its hand
        /// afterwards.
        /// </summary>
        private void ChercheDansKaa(Carte MaCarte, bool Joueur)
        {

            // Raises the moving card above the other card views so it stays visible while it
            // slides over them.
            MaCarte.BringToFront();
            bool Trouver = false;
            List<Carte> ListSuivi = new List<Carte>();
            for (byte i = 0; i <= CollecKaa.Count - 1; i++)
            {
                if (MaCarte.Num == CollecKaa[i].Num)
                {
                    // The bonus only applies to the very next card: any capture resets LastCard to
                    // 0 below, and each opponent deal clears it.
                    if (MaCarte.Num == LastCard)
                    {
                        string StrUn = "one";
                        if (Langue == 'A')
                        {
                            StrUn = "بواحد";
                        }
                        else if (Langue == 'F')
                        {
                            StrUn = "un";
                        }
                        else if (Langue == 'S')
                        {
                            StrUn = "uno";
                        }
                        if (Joueur == true)
                        {
                            PetitMessage(true, "+1\n" + StrUn, 'B');
                            JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 1);
                        }
                        else
                        {
                            PetitMessage(false, "+1\n" + StrUn, 'B');
                            AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 1);
                        }
                        // When the bonus reaches the target, the game ends before the capture
                        // animation starts.
                        if (Convert.ToByte(AScore.Text) >= VictoirScore | Convert.ToByte(JScore.Text) >= VictoirScore)
                        {
                            FinDePartie();
                            return;
                        }
                    }
                    Trouver = true;
                    // The run starts at the number just above the played card. Example: playing a
                    // 6 on a table holding 6, 7 and 8 collects 7 and 8.
                    Suivie(Convert.ToByte(MaCarte.Num+1),ListSuivi);
                    if (ListSuivi.Count > 0)
                    {
                        // With a run, the card hops across every captured card. Without one, a
                        // single move to the matching card is completed by ApresDeplacer when
                        // Trouver is true.
                        DeplacerCartesAvecSuivie(MaCarte, CollecKaa[i], ListSuivi, Joueur);
                    }
                    else
                    {
                        DeplacerCarte(MaCarte, MaCarte.X, MaCarte.Y, CollecKaa[i].X, CollecKaa[i].Y, CollecKaa[i], Trouver);
                    }                 
                    LastCard = 0;
                    break;
                }              
            }
            // No table card matched, so this card becomes the LastCard target for the other side.
            if (Trouver == false)
            {
                LastCard = MaCarte.Num;
                // Collects the indices of the free slots among the twelve.
                List<Byte> ZoneLibreSurKaa = new List<byte>();
                for (byte i = 0; i <= CollecPositionKaa.Count - 1; i++)
                {
                    if (CollecPositionKaa[i].Libre == true)
                    {
                        ZoneLibreSurKaa.Add(i);
                    }
                }
                int RandomLibre = 0;
               // The drop slot is chosen at random among the free ones, so table layout is not
               // tied to the order of play.
               RandomLibre = new Random().Next(ZoneLibreSurKaa.Count);                             
               CollecKaa.Add(MaCarte);
                MaCarte.Clickable = false;
                // DeplacerCarte yields at its first delay, so the slot bookkeeping below runs
                // before the card arrives. The card itself is passed as carteKaa because Trouver
                // is false and nothing is captured.
                DeplacerCarte(MaCarte, MaCarte.X, MaCarte.Y, CollecPositionKaa[ZoneLibreSurKaa[RandomLibre]].X, CollecPositionKaa[ZoneLibreSurKaa[RandomLibre]].Y, MaCarte, Trouver);               
                // From here on the card's stored X, Y and slot index describe its table slot.
                // Later captures read them to animate toward the card and to free the slot.
                CollecPositionKaa[ZoneLibreSurKaa[RandomLibre]].Libre = false;
                MaCarte.X = CollecPositionKaa[ZoneLibreSurKaa[RandomLibre]].X;
                MaCarte.Y = CollecPositionKaa[ZoneLibreSurKaa[RandomLibre]].Y;
                MaCarte.IndicePositionKaa = ZoneLibreSurKaa[RandomLibre];
            }           
        }
        /// <summary>
        /// Moves a card toward (Xf, Yf) every 10 ms. An upward move is a player's card: after
        /// arrival a capture is completed and, one second later, the opponent plays. A downward
        /// move is the opponent's card: after arrival a capture is completed and the player is
        /// unlocked. A start and target in the same row match neither branch. The end-of-hand logic
        /// below runs in all cases.
        /// </summary>
        private async void DeplacerCarte(Carte MaCarte, int Xd, int Yd,int Xf, int Yf, Carte carteKaa, bool Trouver)
        {
            FrameLayout.LayoutParams param = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { param.Gravity = GravityFlags.Left; }
            // Example: a player card moving from Y 1517 to a middle-row slot at Y 776 covers 741
            // px in 40 px steps, about 19 steps or at least 190 ms.
            if (Yd > Yf)
            {
                while (Yd > Yf)
                {
                    await Task.Delay(10);
                    // Sideways steps of 40 px continue while the gap is at least 50 px, then the
                    // card snaps to the target X. Example: a 130 px gap closes as 40, 40 and 40,
                    // then a final 10 px snap.
                    if (Math.Abs(Xd - Xf) >= 50)
                    {
                        if (Xf > Xd)
                        {
                            Xd += 40;
                        }
                        else
                        {
                            Xd -= 40;
                        }
                    }
                    else
                    {
                        Xd = Xf;
                    }
                    Yd-=40;
                    param.LeftMargin = Xd;
                    param.TopMargin = Yd;
                    param.Width = MaCarte.Width;
                    param.Height = MaCarte.Height;
                    MaCarte.LayoutParameters = param;
                    // Once within 50 px vertically, the card is also placed exactly on the target;
                    // the loop itself ends only when Yd reaches or passes Yf.
                    if (Math.Abs(Yf - Yd) <= 50)
                    {
                        param.LeftMargin = Xf;
                        param.TopMargin = Yf;
                        param.Width = MaCarte.Width;
                        param.Height = MaCarte.Height;
                        MaCarte.LayoutParameters = param;
                    }
                }
                // A 200 ms pause on the target before the captured pair leaves the table.
                await Task.Delay(200);
                if (Trouver) { ApresDeplacer(MaCarte, carteKaa,true);   }
                await Task.Delay(1000);
                // The opponent answers after every player move, whether it captured or not.
                ApplicationJoue();
            }
            else if (Yd < Yf)
            {              
                // Same stepping as above, moving down from the opponent's row at the top.
                while (Yd < Yf)
                {
                    await Task.Delay(10);
                    if (Math.Abs(Xd - Xf) >= 50)
                    {
                        if (Xf > Xd)
                        {
                            Xd += 40;
                        }
                        else
                        {
                            Xd -= 40;
                        }
                    }
                    else
                    {
                        Xd = Xf;
                    }
                    Yd += 40;
                    param.LeftMargin = Xd;
                    param.TopMargin = Yd;
                    param.Width = MaCarte.Width;
                    param.Height = MaCarte.Height;
                    MaCarte.LayoutParameters = param;
                    if (Math.Abs(Yf - Yd) <= 50)
                    {
                        param.LeftMargin = Xf;
                        param.TopMargin = Yf;
                        param.Width = MaCarte.Width;
                        param.Height = MaCarte.Height;
                        MaCarte.LayoutParameters = param;
                    }
                }
                await Task.Delay(200);
                if (Trouver) { ApresDeplacer(MaCarte, carteKaa,false);   }
                // The opponent's move is finished, so the player may tap again.
                DejaCliquer = false;
            }
            // Both hands are empty, so the hand is over. Announcements held by both sides are
            // scored, and unless that ended the game the next hands are dealt if the deck still
            // has cards. The side that does not lead is dealt first and the leader last; when the
            // opponent leads, DistributionMainApp then starts its move.
            if (CollecMainApp.Count == 0 & CollecMainJoueur.Count == 0)
            {
                TraitementRondaTringa();
                // FinDePartie sets Fin before its first await, so this check sees a game ended by
                // TraitementRondaTringa.
                if (Fin) { return; }
                if (CollecTotalCarte.Count != 0)
                {
                    // Dealing order depends on the leader: for the opponent the player is dealt
                    // first; for the player the opponent is dealt first.
                    if (LePremier == 'A')
                    {
                        await Task.Delay(700);
                        DistributionMainJoueur();                                             
                        await Task.Delay(700);
                        DistributionMainApp();                        
                    }
                    else
                    {
                        await Task.Delay(700);
                        DistributionMainApp();
                        await Task.Delay(700);
                        DistributionMainJoueur();                      
                    }
                    await Task.Delay(700);
                    RondaOuTringaSeul();
                }
                else
                {
                    // The deck is also empty, so the round is over. The cards still on the table
                    // go to the side in LR, the last capturer. They are announced and added to
                    // that side's pile count without being animated.
                    await Task.Delay(1000);
                    if (CollecKaa.Count > 0)
                    {
                        if (LR == 'J')
                        {
                            if (Langue == 'F') { GrandMessage("Reste des cartes", "pour toi : " + CollecKaa.Count.ToString() + " Cartes"); }
                            else if (Langue == 'S') { GrandMessage("Resto de naipes", "Para tí : " + CollecKaa.Count.ToString() + " naipes"); }
                            else if (Langue == 'A') { GrandMessage("القَاعَة", " القَاعَة ديَالَك " + CollecKaa.Count.ToString()); }
                            else{ GrandMessage("Rest of cartds ", "for you : " + CollecKaa.Count.ToString() + " cards"); }

                            // Example: a pile of 18 and 3 leftover table cards gives 21.
                            JoueurRecette.LeText = Convert.ToString(Convert.ToByte(JoueurRecette.LeText) + CollecKaa.Count);
                        }
                        else if (LR == 'A')
                        {
                            
                            if (Langue == 'F') { GrandMessage("Reste des cartes", "pour " + Adverser + " : " + CollecKaa.Count.ToString() + " Cartes"); }
                            else if (Langue == 'S') { GrandMessage("Resto de naipes","para " + Adverser + " : " + CollecKaa.Count.ToString() + " naipes");}
                            else if (Langue == 'A') { GrandMessage("القَاعَة", " القَاعَة ديَالْ  " + Adverser + " : " + CollecKaa.Count.ToString()); }
                            else { GrandMessage("Rest of cards", "for " + Adverser + " : " + CollecKaa.Count.ToString() + " cards"); }

                            AppRecette.LeText = Convert.ToString(Convert.ToByte(AppRecette.LeText) + CollecKaa.Count);
                        }
                        // Waits 3 s so the leftover message is on screen before the round summary
                        // replaces the board.
                        await Task.Delay(3000);
                    }
                    // Views are detached first. RemoveAll with Contains as its predicate matches
                    // every element, so CollecKaa ends up empty before FinTafrikaa deals a new
                    // table.
                    for (byte j = 0; j < CollecKaa.Count; j++)
                    {
                        LeTapis.RemoveView(CollecKaa[j]);
                    }
                    CollecKaa.RemoveAll(CollecKaa.Contains);
                    FinTafrikaa();
                }
            }
        }
        /// <summary>
        /// Closes a round once the deck is exhausted. It shows each side's pile count with any
        /// amount above 20. That excess is credited to the opponent when its pile passes 20,
        /// otherwise to the player when the player's pile does. The 40 cards are shared between the
        /// two piles, so both cannot pass 20. It then requests an interstitial, checks for victory,
        /// reloads the deck, swaps the leader and deals a new table and hands.
        /// </summary>
        private async void FinTafrikaa()
        {
            string Raqam = string.Empty;
            Raqam = "\n" + Adverser + " : " + AppRecette.LeText;
            // Example: an opponent pile of 26 adds "(+6)" to its line; a pile of 20 or less adds
            // nothing.
            if (Convert.ToByte(AppRecette.LeText) > 20)
            { Raqam += "  (+" + Convert.ToString(Convert.ToByte(AppRecette.LeText) - 20) + ")\n\n"; }
            else
            {Raqam += "\n\n";}
            
            string You = "You";
            if (Langue == 'F') { You = "Toi"; }
            else if (Langue == 'S') { You = "tú"; }
            else if (Langue == 'A') { You = "انت"; }

            Raqam += You + " : " + JoueurRecette.LeText;
            if (Convert.ToByte(JoueurRecette.LeText) > 20)
            { Raqam += "  (+" + Convert.ToString(Convert.ToByte(JoueurRecette.LeText) - 20) + ")\n"; }
            else
            { Raqam += "\n"; }
            
            string Account = "Account";
            if (Langue == 'F') { Account = "Compte"; }
            else if (Langue == 'S') { Account = "Cuenta"; }
            else if (Langue == 'A') { Account = "لحْسَاب"; }
            
            // The summary stays up for 3 s before the scores change.
            GrandMessage(Account, Raqam);
            await Task.Delay(3000);
            
            // Only one side is credited. Example: opponent 26 and player 14 give the opponent 26 −
            // 20 = 6 points; with 20 and 20 nobody scores.
            if (Convert.ToByte(AppRecette.LeText) > 20)
            {
                AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + (Convert.ToByte(AppRecette.LeText) - 20));
            }
            else if (Convert.ToByte(JoueurRecette.LeText) > 20)
            {
                JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + (Convert.ToByte(JoueurRecette.LeText) - 20));
            }            
            // LanceLaPub only starts loading the ad and returns; the ad appears whenever it
            // finishes loading, independent of the steps below.
            LanceLaPub();          
            await Task.Delay(1000);
            
            // Pile points can end the game, in which case the round is not redealt.
            if (Convert.ToByte(AScore.Text) >= VictoirScore | Convert.ToByte(JScore.Text) >= VictoirScore)
            {               
                FinDePartie();
                return;
            }
            
            // Each round starts with empty, hidden capture piles.
            AppRecette.LeText = "0";
            AppRecette.Visibility = ViewStates.Invisible;
            JoueurRecette.LeText = "0";
            JoueurRecette.Visibility = ViewStates.Invisible;
            // The deck is empty at this point, because a round ends only when CollecTotalCarte has
            // no cards left, so this refills it to exactly 40.
            ChargerLesCartes();
            // Slot flags are freed here because the leftover table views were only detached,
            // without releasing their slots.
            for (byte i = 0; i <= CollecPositionKaa.Count - 1; i++)
            {
                CollecPositionKaa[i].Libre = true;
            }
            flecheA.Visibility = ViewStates.Invisible;
            flecheJ.Visibility = ViewStates.Invisible;
            await Task.Delay(1000);
            MyTafrika.Visibility = ViewStates.Visible;
            DistributionKaa();
            await Task.Delay(400);
            // Leadership alternates each round. When the opponent now leads, DejaCliquer locks the
            // player out, the player's hand is dealt first, and DistributionMainApp, dealt last,
            // starts the opponent's move. Otherwise the opponent's hand comes first and the player
            // gets the arrow.
            if (LePremier == 'J')
            {
                LePremier = 'A';
                DejaCliquer = true;
                flecheA.Visibility = ViewStates.Visible;
                flecheJ.Visibility = ViewStates.Invisible;
                await Task.Delay(1000);
                DistributionMainJoueur();
                await Task.Delay(400);
                DistributionMainApp();
            }
            else
            {
                LePremier = 'J';
                DejaCliquer = false;
                flecheJ.Visibility = ViewStates.Visible;
                flecheA.Visibility = ViewStates.Invisible;
                DistributionMainApp();
                await Task.Delay(400);
                DistributionMainJoueur();
            }
            // Single-side announcements from the new hands are scored once all three deals are
            // under way.
            await Task.Delay(700);
            RondaOuTringaSeul();
        }
        /// <summary>
        /// Settles announcements at the end of a hand when both sides hold one. Two pairs give +2
        /// to the higher number, two triples give +10 to the higher, and a triple against a pair
        /// gives +6 to the triple's holder; equal numbers score nothing. Example: RondaA = 3 and
        /// RondaJ = 8 give the player 2 points. Unless the game ended, all fields are then reset
        /// and the labels hidden.
        /// </summary>
        private void TraitementRondaTringa()
        {
            string StrRonda = " Ronda";
            if (Langue == 'A') { StrRonda = " روندَة"; }
            string StrTringa = " Tringa";
            if (Langue == 'A') { StrTringa = " ترِينڭة"; }
            // A side holds either a pair or a triple, never both, because the deal tests use
            // else-if. At most one of the four blocks below can therefore score.
            if (RondaA != 0 & RondaJ != 0)
            {
                if (RondaA > RondaJ)
                { PetitMessage(false, "+2\n2"+ StrRonda, 'R'); AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 2); }
                else if (RondaJ > RondaA)
                { PetitMessage(true, "+2\n2" + StrRonda, 'R'); JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 2); }
            }
            if (TringaA != 0 & TringaJ != 0)
            {
                if (TringaA > TringaJ)
                { PetitMessage(false, "+10\n2" + StrTringa, 'R'); AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 10); }
                else if (TringaJ > TringaA)
                { PetitMessage(true, "+10\n2" + StrTringa, 'R'); JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 10); }
            }
            // A player triple against an opponent pair: the triple wins regardless of the numbers.
            if (RondaA != 0 & TringaJ != 0)
            {
                    PetitMessage(true, "+6\n" + StrTringa + "+" + StrRonda, 'R');
                    JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 6);
                    TringaA = TringaJ = RondaA = RondaJ = 0;
            }

            if (RondaJ != 0 & TringaA != 0)
            {
                    PetitMessage(false, "+6\n" + StrTringa + "+" + StrRonda, 'R');
                    AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 6);
                    TringaA = TringaJ = RondaA = RondaJ = 0;
            }
            // When the game ends here, the fields are left as they are; NouveauJeu clears them for
            // the next game.
            if (Convert.ToByte(AScore.Text) >= VictoirScore | Convert.ToByte(JScore.Text) >= VictoirScore)
            {
                FinDePartie();
                return;
            }
            // Announcements never carry into the next hand.
            TringaA = TringaJ = RondaA = RondaJ = 0;
            tvRTA.Visibility = ViewStates.Invisible;
            tvRTJ.Visibility = ViewStates.Invisible;
        }
        /// <summary>
        /// Ends the game once: the Fin guard blocks re-entry and also stops taps and opponent
        /// moves. After 1 s it builds a panel showing both final scores, the result text, an image
        /// and an OK button that starts a new game. A tie takes the player-win branch, because the
        /// opponent wins only with a strictly higher score.
        /// </summary>
        private async void FinDePartie()
        {
            // Several scoring paths can reach the target in the same sequence of async calls; only
            // the first one builds the panel.
            if (Fin) { return; }
            Fin = true;
            await Task.Delay(1000);
            string Resultat = "You";
            if (Langue == 'F') { Resultat = "Toi"; }
            else if (Langue == 'S') { Resultat = "tú"; }
            else if (Langue == 'A') { Resultat = "انت"; }
            LinearLayout LigneScores = new LinearLayout(this);
            LinearLayout.LayoutParams MesureLigneScores = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            MesureLigneScores.Width = (3 * ScreenWidth / 4) - 10;
            MesureLigneScores.Gravity = GravityFlags.Center;
            LigneScores.LayoutParameters = MesureLigneScores;
            LigneScores.Orientation = Orientation.Horizontal;
            TextView tvScoreJoueur = new TextView(this);
            LinearLayout.LayoutParams MyLPY = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            MyLPY.Width = ( 3 * ScreenWidth / 8) - 10;
            MyLPY.Gravity = GravityFlags.Center;
            tvScoreJoueur.LayoutParameters = MyLPY;
            tvScoreJoueur.Text = Resultat + "\n" + JScore.Text;
            tvScoreJoueur.TextSize = 18;
            tvScoreJoueur.Gravity = GravityFlags.Center;
            TextView tvScoreAdverser = new TextView(this);
            MyLPY.Width = ( 3 * ScreenWidth / 8) - 10;
            MyLPY.Gravity = GravityFlags.Center;
            tvScoreAdverser.LayoutParameters = MyLPY;
            tvScoreAdverser.Text = Adverser + "\n" + AScore.Text;
            tvScoreAdverser.TextSize = 18;
            tvScoreAdverser.Gravity = GravityFlags.Center;
            // The winner's score is shown in light green and the loser's in red; on a tie the
            // player's score is green.
            if(Convert.ToInt16(AScore.Text) > Convert.ToInt16(JScore.Text))
            {
                tvScoreAdverser.SetTextColor(Color.LightGreen);
                tvScoreJoueur.SetTextColor(Color.Red);
            }
            else
            {
                tvScoreJoueur.SetTextColor(Color.LightGreen);
                tvScoreAdverser.SetTextColor(Color.Red);
            }
            LigneScores.AddView(tvScoreJoueur);
            LigneScores.AddView(tvScoreAdverser);
            ImageView ImgEmoj = new ImageView(this);
            LinearLayout.LayoutParams MesureEmoj = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            MesureEmoj.Width = ScreenHeigth / 4;
            MesureEmoj.Height = ScreenHeigth / 4;
            MesureEmoj.Gravity = GravityFlags.Center;
            ImgEmoj.LayoutParameters = MesureEmoj;
            // Picks the image, text and sound by the same strict comparison, so a tie shows the
            // win variant.
            if (Convert.ToByte(AScore.Text) > Convert.ToByte(JScore.Text))
            {
                ImgEmoj.SetImageResource(Resource.Drawable.Nonso);
                Resultat = "You lost";
                if (Langue == 'F') { Resultat = "t'as perdu";}
                else if (Langue == 'S') { Resultat = "Has perdido";}
                else if (Langue == 'A') { Resultat = "خْسَرْتي";}
                if (Son == true)
                {
                    MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.nonso);
                    mediaPlayer1.Start();
                    mediaPlayer1.Dispose();
                }
            }
            else
            {              
                ImgEmoj.SetImageResource(Resource.Drawable.Yesso);
                Resultat = "You won";
                if (Langue == 'F') { Resultat = "t'as gagné";}
                else if (Langue == 'S') { Resultat = "Has ganado"; }
                else if (Langue == 'A') { Resultat = "ربَحْتِي"; }
                if (Son == true)
                {
                    MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.yesso);
                    mediaPlayer1.Start();
                    mediaPlayer1.Dispose();
                }
            }
            FrameLayout.LayoutParams MesureBigMsg = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            LinearLayout.LayoutParams MyLP = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            MesureBigMsg.Width = 3 * ScreenWidth / 4;
            MesureBigMsg.Gravity = GravityFlags.Center;
            LinearLayout BigMsg = new LinearLayout(this);
            BigMsg.Orientation = Orientation.Vertical;
            BigMsg.SetBackgroundResource(Resource.Drawable.colorframe2);
            TextView tvTitre = new TextView(this);
            tvTitre.Gravity = GravityFlags.Center;          
            if (Langue == 'F')
            {
                tvTitre.Text = "Fin de partie";
            }
            else if (Langue == 'S')
            {
                tvTitre.Text = "Final";
            }
            else if (Langue == 'A')
            { 
                tvTitre.Text = "طَرْح سَلَ";
            }
            else
            {
                tvTitre.Text = "Game over";
            }
            tvTitre.SetTextColor(Color.Gold);
            tvTitre.TextSize = 36;
            Typeface font2 = Typeface.CreateFromAsset(this.Assets, "AGENCYR.TTF");
            tvTitre.Typeface = font2;
            TextView tvMsg1 = new TextView(this);
            tvMsg1.Gravity = GravityFlags.Center;
            tvMsg1.Text = Resultat;
            tvMsg1.SetTextColor(Color.Gold);
            tvMsg1.TextSize = 36;
            tvMsg1.Typeface = font2;
            BigMsg.AddView(tvTitre);
            BigMsg.AddView(LigneScores);
            BigMsg.AddView(tvMsg1);
            BigMsg.AddView(ImgEmoj);
            TextView tvMsg2 = new TextView(this);
            tvMsg2.Gravity = GravityFlags.Center;
            tvMsg2.SetTextColor(Color.LightBlue);
            tvMsg2.TextSize = 18;
            if (Langue == 'A')
            {
                tvMsg2.Text = "طَرْح جديد ؟";
            }
            else if (Langue == 'F')
            { 
                tvMsg2.Text = "Nouvelle partie ?";
            }
            else if (Langue == 'S')
            {
                tvMsg2.Text = "Nuevo juego ?";
            }
            else
            {
                tvMsg2.Text = "New game ?";
            }
            tvMsg2.Text = "\n"+tvMsg2.Text;
            
            BigMsg.AddView(tvMsg2);
            // The OK button is the only way out of the panel; BtnOk_Click removes the panel
            // through the button's parent.
            Button BtMsg = new Button(this);
            BtMsg.Text = "OK";
            BtMsg.Click += new EventHandler(BtnOk_Click);
            MyLP.Width = ScreenWidth / 5;
            MyLP.Gravity = GravityFlags.Center;
            BtMsg.LayoutParameters = MyLP;
            BtMsg.SetTextColor(Color.Blue);
            BtMsg.SetBackgroundResource(Resource.Drawable.border);
            BigMsg.AddView(BtMsg);
            BigMsg.LayoutParameters = MesureBigMsg;
            BigMsg.BringToFront();
            LeTapis.AddView(BigMsg);
            // A 30 px spacer added below the button after the panel is already on the board.
            TextView tvMsgm = new TextView(this);
            tvMsgm.SetHeight(30);
            BigMsg.AddView(tvMsgm);
        }
        /// <summary>
        /// Builds the six spinner entries in the current language: header, new game, the 21-point
        /// option, the 41-point option, share, and other apps. ListMenu_ItemSelected relies on this
        /// order. vscore decides which target shows the checked box; any other value leaves both
        /// options without a box.
        /// </summary>
        private void ListMenu(byte vscore)
        {
            string Choice1 = string.Empty;
            string Choice2 = string.Empty;
            // Example: vscore 21 puts the checked box on the 21 entry and the empty box on the 41
            // entry.
            if (vscore == 21)
            {
                Choice1 = "☑  ";
                Choice2 = "☐  ";
            }
            if (vscore == 41)
            {
                Choice1 = "☐  ";
                Choice2 = "☑  ";
            }
                List<string> ListMyMenu = new List<string>();
            ListMyMenu.Add(" ≣≣");
            
            if (Langue == 'F')
            {
                ListMyMenu.Add("Nouveau jeu");
            }
            else if (Langue == 'S')
            {
                ListMyMenu.Add("Nuevo juego");
            }
            else if (Langue == 'A')
            {
                ListMyMenu.Add("طَرح جدِيد");
            }
            else
            {
                ListMyMenu.Add("New game");
            }

            if (Langue == 'F')
            {
                ListMyMenu.Add(Choice1 + "Petite partie      : 21");
            }
            else if (Langue == 'S')
            {
                ListMyMenu.Add(Choice1 + "pequeño       : 21");
            }
            else if (Langue == 'A')
            {
                ListMyMenu.Add(Choice1 + " 21 :  طريَّح ");
            }
            else
            {
                ListMyMenu.Add(Choice1 + "Small game  :  21");
            }
            if (Langue == 'F')
            {
                ListMyMenu.Add(Choice2 + "Longue partie  :  41");
            }
            else if (Langue == 'S')
            {
                ListMyMenu.Add(Choice2 + "largo  :  41");
            }
            else if (Langue == 'A')
            {
                ListMyMenu.Add(Choice2 + " 41 :  طرح  ");
            }
            else
            {
                ListMyMenu.Add(Choice2 + "Long game   :  41");
            }
            
            if (Langue == 'F')
            {
                ListMyMenu.Add("Patrager");
            }
            else if (Langue == 'S')
            {
                ListMyMenu.Add("Compartir");
            }
            else if (Langue == 'A')
            {
                ListMyMenu.Add("برطجي");
            }
            else
            {
                ListMyMenu.Add("Share");
            }
            
            if (Langue == 'F')
            {
                ListMyMenu.Add("Autres applications");
            }
            else if (Langue == 'S')
            {
                ListMyMenu.Add("Otras aplicaciones");
            }
            else if (Langue == 'A')
            {
                ListMyMenu.Add("تطبيقات أخرى");
            }
            else
            {
                ListMyMenu.Add("Other apps");
            }
            // A new adapter replaces the old one on each call, so a target change updates the
            // check boxes in place.
            ArrayAdapter<string> MyAdapterMenu = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, ListMyMenu);
            SpinnerMenu.Adapter = MyAdapterMenu;
            
            // The handler is removed before it is added, so repeated calls keep exactly one
            // subscription.
            SpinnerMenu.ItemSelected -= ListMenu_ItemSelected;
            SpinnerMenu.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(ListMenu_ItemSelected);
        }
        /// <summary>
        /// Animates a capture with a run. The played card slides to the matched table card, which
        /// is removed with its slot freed, then hops to each card of ListSuivi in turn, removing
        /// each on arrival. indice counts the hops: with a run of two, hop 0 takes the match and
        /// hops 1 and 2 take the run cards, after which 2 exceeds the last index and the loop ends.
        /// The card then goes to the mover's pile, and table clearing, end of hand and turn passing
        /// follow.
        /// </summary>
        private async void DeplacerCartesAvecSuivie(Carte MaCarte, Carte carteKaa, List<Carte> ListSuivi, bool Joueur)
        {
            int Xd = MaCarte.X;
            int Yd = MaCarte.Y;
            int Xf = carteKaa.X;
            int Yf = carteKaa.Y;
            // Starts at −1 because it is incremented at the top of each hop; hop 0 targets the
            // matched card rather than a run card.
            int indice = -1;

            FrameLayout.LayoutParams param = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { param.Gravity = GravityFlags.Left; }
            while (true)
            {
                indice += 1;
                // Uses the same stepping as DeplacerCarte, but with a 40 px snap distance instead
                // of 50.
                if (Yd > Yf)
                {
                    while (Yd > Yf)
                    {
                        await Task.Delay(10);
                        if (Math.Abs(Xd - Xf) >= 40)
                        {
                            if (Xf > Xd)
                            {
                                Xd += 40;
                            }
                            else
                            {
                                Xd -= 40;
                            }
                        }
                        else
                        {
                            Xd = Xf;
                        }
                        Yd -= 40;
                        param.LeftMargin = Xd;
                        param.TopMargin = Yd;
                        param.Width = MaCarte.Width;
                        param.Height = MaCarte.Height;
                        MaCarte.LayoutParameters = param;
                        if (Math.Abs(Yf - Yd) <= 40)
                        {
                            param.LeftMargin = Xf;
                            param.TopMargin = Yf;
                            param.Width = MaCarte.Width;
                            param.Height = MaCarte.Height;
                            MaCarte.LayoutParameters = param;
                        }
                    }
                }
                else if (Yd < Yf)
                {
                    while (Yd < Yf)
                    {
                        await Task.Delay(10);
                        if (Math.Abs(Xd - Xf) >= 40)
                        {
                            if (Xf > Xd)
                            {
                                Xd += 40;
                            }
                            else
                            {
                                Xd -= 40;
                            }
                        }
                        else
                        {
                            Xd = Xf;
                        }
                        Yd += 40;
                        param.LeftMargin = Xd;
                        param.TopMargin = Yd;
                        param.Width = MaCarte.Width;
                        param.Height = MaCarte.Height;
                        MaCarte.LayoutParameters = param;
                        if (Math.Abs(Yf - Yd) <= 40)
                        {
                            param.LeftMargin = Xf;
                            param.TopMargin = Yf;
                            param.Width = MaCarte.Width;
                            param.Height = MaCarte.Height;
                            MaCarte.LayoutParameters = param;
                        }
                    }
                }
                else if (Yd == Yf)
                {
                    // The start and target are in the same row, which the hops between run cards
                    // can produce, so only the horizontal position changes. The loop snaps and
                    // stops once within 40 px.
                    while (Xd != Xf)
                    {
                        await Task.Delay(10);
                        if (Math.Abs(Xd - Xf) >= 40)
                        {
                            if (Xf > Xd)
                            {
                                Xd += 40;
                            }
                            else
                            {
                                Xd -= 40;
                            }
                        }
                        else
                        {
                            Xd = Xf;
                        }
                        param.LeftMargin = Xd;
                        param.TopMargin = Yf;
                        param.Width = MaCarte.Width;
                        param.Height = MaCarte.Height;
                        MaCarte.LayoutParameters = param;
                        if (Math.Abs(Xf - Xd) <= 40)
                        {
                            param.LeftMargin = Xf;
                            param.TopMargin = Yf;
                            param.Width = MaCarte.Width;
                            param.Height = MaCarte.Height;
                            MaCarte.LayoutParameters = param;
                            break;
                        }
                    }
                }
                // Each taken table card leaves CollecKaa, frees its slot and is detached on
                // arrival.
                CollecKaa.Remove(carteKaa);
                CollecPositionKaa[carteKaa.IndicePositionKaa].Libre = true;
                LeTapis.RemoveView(carteKaa);
                // When the card just removed was the last run card, the hops are done.
                if (indice > ListSuivi.Count -1)
                {
                    break;
                }              
                await Task.Delay(400);
                // The next hop starts from the card just taken and heads to the next run card.
                Xd = Xf;
                Yd = Yf;
                Xf = ListSuivi[indice].X;
                Yf = ListSuivi[indice].Y;
                carteKaa = ListSuivi[indice];
            }

            await Task.Delay(100);
            CollecKaa.Remove(MaCarte);
            // Counts the played card, the matched card and the run. Example: a run of two adds 4
            // cards to the pile.
            DeplacerVersLaRecette(MaCarte, Joueur, Convert.ToByte(ListSuivi.Count + 2));
            // Taking the last table card scores 1 point for the mover, shown with the Missa
            // message.
            if (CollecKaa.Count == 0)
            {
                string Mizza = "Missa";
                if (Langue == 'A') { Mizza = "مِيسَّة"; }
                if (Joueur == true)
                {
                    JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 1);
                    PetitMessage(true, "+1\n" + Mizza, 'M');
                }
                else
                {
                    AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 1);
                    PetitMessage(false, "+1\n" + Mizza, 'M');
                }
                if (Convert.ToByte(AScore.Text) >= VictoirScore | Convert.ToByte(JScore.Text) >= VictoirScore)
                {
                    FinDePartie();
                    return;
                }
            }
            await Task.Delay(200);
            // Same end-of-hand handling as in DeplacerCarte: announcements are settled, then there
            // is a redeal or the round ends.
            if (CollecMainApp.Count == 0 & CollecMainJoueur.Count == 0)
            {
                TraitementRondaTringa();
                if (Fin) { return; }
                if (CollecTotalCarte.Count != 0 )
                {
                    if (LePremier == 'A')
                    {
                        await Task.Delay(700);
                        DistributionMainJoueur();                       
                        await Task.Delay(700);
                        DistributionMainApp();                      
                    }
                    else
                    {
                        await Task.Delay(700);
                        DistributionMainApp();                      
                        await Task.Delay(700);
                        DistributionMainJoueur();                      
                    }
                    await Task.Delay(700);
                    RondaOuTringaSeul();
                }
                else 
                { 
                    // The deck is empty too: leftover table cards go to the last capturer recorded
                    // in LR before FinTafrikaa runs.
                    await Task.Delay(1000);
                    if (CollecKaa.Count > 0)
                    {
                        if (LR == 'J')
                        {
                            if (Langue == 'F') { GrandMessage("Reste des cartes", "pour toi : " + CollecKaa.Count.ToString() + " Cartes"); }
                            else if (Langue == 'S') { GrandMessage("Resto de naipes", "Para tí : " + CollecKaa.Count.ToString() + " Naipes"); }
                            else if (Langue == 'A') { GrandMessage("القَاعَة", " القَاعَة ديَالَك  : " + CollecKaa.Count.ToString()); }
                            else { GrandMessage("Rest of cards", "for you : " + CollecKaa.Count.ToString() + " cards"); }
                            JoueurRecette.LeText = Convert.ToString(Convert.ToByte(JoueurRecette.LeText) + CollecKaa.Count);
                        }
                        else if (LR == 'A')
                        {
                            if (Langue == 'F') { GrandMessage("Reste des cartes", "pour " + Adverser + " : " + CollecKaa.Count.ToString() + " Cartes"); }
                            else if (Langue == 'S') { GrandMessage("Resto de naipes","Para " + Adverser + " : " + CollecKaa.Count.ToString() + " Naipes");}
                            else if (Langue == 'A') { GrandMessage("القَاعَة", " القَاعَة ديَالْ  " + Adverser + " : " + CollecKaa.Count.ToString()); }
                            else { GrandMessage("Rest of cards", "for " + Adverser + " : " + CollecKaa.Count.ToString() + " cards"); }
                            AppRecette.LeText = Convert.ToString(Convert.ToByte(AppRecette.LeText) + CollecKaa.Count); 
                        }
                        await Task.Delay(1000);
                    }
                    // Detaches the leftover views, then empties CollecKaa with the same RemoveAll
                    // pattern as in DeplacerCarte.
                    for (byte j = 0; j < CollecKaa.Count; j++)
                    {
                        LeTapis.RemoveView(CollecKaa[j]);
                    }
                    CollecKaa.RemoveAll(CollecKaa.Contains);
                    FinTafrikaa();
                }
            }
            else if (Joueur) { ApplicationJoue(); }
            // After an opponent capture the player is unlocked. After a player capture, the branch
            // just above has already started the opponent's move, unless the hand was over.
            if (Joueur == false) { DejaCliquer = false; }

        }
        /// <summary>
        /// Completes a single capture once the played card sits on the matched card. The matched
        /// view is removed, the played card is sent to the mover's pile counting 2 cards, and the
        /// slot is freed and the card dropped from CollecKaa. Clearing the table this way scores 1
        /// point for the mover.
        /// </summary>
        private void ApresDeplacer(Carte MaCarte, Carte CarteKaa,bool Joueur)
        {
            
            LeTapis.RemoveView(CarteKaa);
            // DeplacerVersLaRecette animates asynchronously, so the slot and list updates below
            // happen while the card is still travelling.
            DeplacerVersLaRecette(MaCarte, Joueur, 2);
            CollecPositionKaa[CarteKaa.IndicePositionKaa].Libre = true;
            CollecKaa.Remove(CarteKaa);
            if (CollecKaa.Count == 0)
            {
                string Mizza = "Missa";
                if (Langue == 'A') { Mizza = "مِيسَّة"; }
                if (Joueur == true)
                {
                    PetitMessage(true, "+1\n" + Mizza, 'M');
                    JScore.Text = Convert.ToString(Convert.ToByte(JScore.Text) + 1);
                }
                else
                {
                    PetitMessage(false, "+1\n" + Mizza, 'M');
                    AScore.Text = Convert.ToString(Convert.ToByte(AScore.Text) + 1);
                }
                if (Convert.ToByte(AScore.Text) >= VictoirScore |Convert.ToByte(JScore.Text) >= VictoirScore)
                {
                    FinDePartie();
                    return;
                }
            }
        }
        /// <summary>
        /// Plays a tapped hand card. Taps are ignored while a move is in progress or the opponent
        /// is to play (DejaCliquer), after the game has ended (Fin), or while the hand is being
        /// dealt (Stop). DejaCliquer stays set until the opponent's reply finishes animating in
        /// DeplacerCarte or DeplacerCartesAvecSuivie.
        /// </summary>
        private void CliquerCarteJoueur(object sender, EventArgs e)
        {
            if ( DejaCliquer | Fin | Stop) { return; }

            // Set before anything else, so a second quick tap during the animation is ignored.
            DejaCliquer = true;
            if (Son == true)
            {
                MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.click);
                mediaPlayer1.Start();
                mediaPlayer1.Dispose();
            }
            // The arrows show whose turn it is: the player's is hidden and the opponent's shown
            // for the coming reply.
            flecheJ.Visibility = ViewStates.Invisible;
            flecheA.Visibility = ViewStates.Visible;
            Carte MyCarte = (Carte)sender;           
            ChercheDansKaa(MyCarte, true);
            // Removed after ChercheDansKaa because the animation yields first. By the time the
            // end-of-hand test runs, the hand no longer holds this card.
            CollecMainJoueur.Remove(MyCarte);
        }
        /// <summary>
        /// Chooses and plays the opponent's card. It first looks for a card whose number equals
        /// LastCard, which earns the extra point. Next it takes the first hand card matching any
        /// table card, and otherwise a random card. The card is turned face up, played 500 ms later
        /// through ChercheDansKaa and removed from the hand. Example: hand 2, 6, 9, table 4, 6 and
        /// LastCard 0 give the 6.
        /// </summary>
        private async void ApplicationJoue()
        {
            // Does nothing when the opponent has no cards or the game is over; callers call it
            // freely after every player move.
            if (CollecMainApp.Count == 0 | Fin )
            { return; }
            Carte Mycarte = null;
            bool Choisi = false;
            // LastCard is 0 when there is no bonus to take, and no card number is 0, so this loop
            // then finds nothing.
            for (byte j = 0; j <= CollecMainApp.Count - 1; j++)
            {
                if (CollecMainApp[j].Num == LastCard)
                {
                    Mycarte = CollecMainApp[j];
                    Choisi = true;
                    break;
                }
            }
            if (Choisi == false)
            {
                // Hand order decides among several capturing cards: the first hand card with any
                // match wins, whatever the size of the capture.
                for (byte i = 0; i <= CollecMainApp.Count - 1; i++)
                {
                    for (byte j = 0; j <= CollecKaa.Count - 1; j++)
                    {
                        if (CollecMainApp[i].Num == CollecKaa[j].Num)
                        {
                            Mycarte = CollecMainApp[i];
                            Choisi = true;
                            break;
                        }
                    }
                    if (Choisi) { break; }
                }
            }
            if (Choisi == false)
            {
                // No card captures, so any card is dropped at random.
                int randomNumber = 0;
                randomNumber = new Random().Next(CollecMainApp.Count);
                Mycarte = CollecMainApp[randomNumber];
            }
            
            // The card was dealt face down; its face is shown only now, just before it is played.
            AffecterImage(Mycarte, Mycarte.Num, Mycarte.Type);
            await Task.Delay(500);
            if (Son == true)
            {
                MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.click);
                mediaPlayer1.Start();
                mediaPlayer1.Dispose();
            }
            ChercheDansKaa(Mycarte, false);
            // Removed after ChercheDansKaa has started the animation, for the same reason as in
            // CliquerCarteJoueur.
            CollecMainApp.Remove(Mycarte);
            await Task.Delay(500);
            // The player's arrow reappears only when the player still has a card to play.
            if (CollecMainJoueur.Count > 0)
            {
                flecheJ.Visibility = ViewStates.Visible;
            }
            flecheA.Visibility = ViewStates.Invisible;
        }
        /// <summary>
        /// Deals three face-down cards to the opponent and records a pair or triple in RondaA or
        /// TringaA, using the same tests as the player's deal. When the opponent leads and the
        /// activity is not paused, it locks the player out and starts the opponent's move at once.
        /// While paused it neither locks nor plays, and OnResume plays only if DejaCliquer is
        /// already set.
        /// </summary>
        private async void DistributionMainApp()
        {
            // Clears the extra-point target, so a card dropped before this deal cannot earn the
            // bonus afterwards.
            LastCard = 0;
            int randomNumber = 0;
            int nb = CollecTotalCarte.Count;
            if (Son == true)
            {
                MediaPlayer mediaPlayer1 = MediaPlayer.Create(this, Resource.Raw.eat3);
                mediaPlayer1.Start();
                mediaPlayer1.Dispose();
            }
            for (byte i = 0; i <= 2; i++)
            {
                randomNumber = Hasard.Next(nb);
                Carte MyCarte = new Carte(this);
                MyCarte.Num = CollecTotalCarte[randomNumber].Num;
                MyCarte.Type = CollecTotalCarte[randomNumber].Type;
                MyCarte.IndicePositionKaa = 20;
                // Shows the card back; ApplicationJoue sets the face image only when the card is
                // played.
                MyCarte.SetImageResource(Resource.Drawable.DosAppcarte);
                PlaceCarteSurMainApp(MyCarte, i);
                CollecMainApp.Add(MyCarte);
                CollecTotalCarte.RemoveAt(randomNumber);
                nb -= 1;
            }
                        
            // Same triple-then-pair tests as for the player. Example: 3, 7, 3 gives RondaA = 3.
            if (CollecMainApp[0].Num == CollecMainApp[1].Num & CollecMainApp[2].Num == CollecMainApp[1].Num)
            {
                TringaA = CollecMainApp[0].Num;
                if (Langue == 'A')
                {
                    tvRTA.Text = "▉▉▉ ترِينڭة";
                }
                else
                {
                    tvRTA.Text = "▉▉▉ Tringa";
                }
                tvRTA.Visibility = ViewStates.Visible;
            }
            else if (CollecMainApp[0].Num == CollecMainApp[1].Num | CollecMainApp[0].Num == CollecMainApp[2].Num)
            {
                RondaA = CollecMainApp[0].Num;
                if (Langue == 'A')
                {
                    tvRTA.Text = "▉▉ روندَة";
                }
                else
                {
                    tvRTA.Text = "▉▉ Ronda";
                }
                tvRTA.Visibility = ViewStates.Visible;
            }
            else if (CollecMainApp[2].Num == CollecMainApp[1].Num)
            {
                RondaA = CollecMainApp[2].Num;
                if (Langue == 'A')
                {
                    tvRTA.Text = "▉▉ روندَة";
                }
                else
                {
                    tvRTA.Text = "▉▉ Ronda";
                }
                tvRTA.Visibility = ViewStates.Visible;
            }
            // The opponent's hand can take the last deck cards, so the pile marker is hidden here
            // too.
            if (CollecTotalCarte.Count == 0)
            {
                MyTafrika.Visibility = ViewStates.Invisible;
            }
            // With the opponent leading, this deal starts the round's first move, which is why it
            // comes after the player's deal in the leading order.
            if (LePremier == 'A' & Pub == false)
            {
                DejaCliquer = true;
                ApplicationJoue();
            }
        }
        /// <summary>
        /// Computes the three player hand slots, centred on the screen, one card width apart, near
        /// the bottom of the board. Example: ScreenWidth 1080 gives CarteWidth 216 and X values
        /// 226, 442 and 658; TapisHeigth 1838 and CarteHeigth 306 give Y 1517.
        /// </summary>
        private void PositionMainJoueur()
        {
            int MarLeft = 10;
            for (byte i = 1; i <=3; i++)
            {               
               Point point = new Point();
               point.X = ScreenWidth / 2 - (3 * CarteWidth / 2) + MarLeft;
               // Puts the card's bottom 15 px above the board's bottom edge.
               point.Y = TapisHeigth - CarteHeigth - 15;      
               CollecPositionMainJ.Add(point);           
               MarLeft += CarteWidth;
            }
        }
        /// <summary>
        /// Computes the opponent hand slots with the same X values as the player's, 15 px from the
        /// top. ZoneDeJeu aligns both hand backgrounds on the first of these.
        /// </summary>
        private void PositionMainApp()
        {
            int MarLeft = 10;
            for (byte i = 0; i <= 2; i++)
            {
                Point point = new Point();
                point.X = ScreenWidth / 2 - (3 * CarteWidth / 2) + MarLeft;
                point.Y = 15;
                CollecPositionMainA.Add(point);
                MarLeft += CarteWidth;
            }
        }
        /// <summary>
        /// Builds the twelve table slots as three rows of four: indices 0 to 3 top, 4 to 7 middle,
        /// 8 to 11 bottom. Rows start a sixth of the screen width plus 20 px in. Example:
        /// ScreenWidth 1080, TapisHeigth 1838 and CarteHeigth 306 give X 200, 416, 632 and 848 and
        /// row Y values of 460, 776 and 1092.
        /// </summary>
        private void PositionSurKaa()
        {           
            int Marginleft = 10;
            for (byte i = 0; i <= 3; i++)
            {
                PositionKaa point = new PositionKaa();
                // Each step adds one card width, so neighbouring slots touch without a gap.
                point.X = 10 + ScreenWidth / 6 + Marginleft;
                // Top row: half the board minus one and a half card heights.
                point.Y = (TapisHeigth / 2) - (2 * CarteHeigth) + (CarteHeigth /2);
                point.Libre = true;
                CollecPositionKaa.Add(point);
                Marginleft += CarteWidth;
            }
            Marginleft = 10;
            for (byte i = 0; i <= 3; i++)
            {
                PositionKaa point = new PositionKaa();
                point.X = 10 + ScreenWidth / 6 + Marginleft;
                // Middle row: one card height plus 10 px below the top row. DistributionKaa fills
                // these four slots at each new table.
                point.Y = (TapisHeigth / 2) - CarteHeigth + (CarteHeigth / 2) +10;
                point.Libre = true;
                CollecPositionKaa.Add(point);
                Marginleft += CarteWidth;
            }
            Marginleft = 10;
            for (byte i = 0; i <= 3; i++)
            {
                PositionKaa point = new PositionKaa();
                point.X = 10 + ScreenWidth / 6 + Marginleft;
                // Bottom row: another card height plus 10 px further down, keeping the rows clear
                // of each other.
                point.Y = (TapisHeigth / 2) + (0 * CarteHeigth) + (CarteHeigth / 2) + 20;
                point.Libre = true;
                CollecPositionKaa.Add(point);
                Marginleft += CarteWidth;

            }
        }
        /// <summary>
        /// Puts a card straight into a table slot without animation, copies the slot coordinates
        /// onto the card and marks the slot taken. Used for the opening table.
        /// </summary>
        private void PlaceCarteSurKaa(Carte MaCarte, byte place)
        {
            FrameLayout.LayoutParams param = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { param.Gravity = GravityFlags.Left; }
            param.LeftMargin = CollecPositionKaa[place].X;
            param.TopMargin = CollecPositionKaa[place].Y;
            param.Width = CarteWidth;
            param.Height = CarteHeigth;
            MaCarte.X = CollecPositionKaa[place].X;
            MaCarte.Y = CollecPositionKaa[place].Y;
            CollecPositionKaa[place].Libre = false;
            MaCarte.LayoutParameters = param;
            LeTapis.AddView(MaCarte);
        }
        /// <summary>
        /// Adds the card at the pile marker's current position and animates it down toward its hand
        /// slot in 10 px steps, moving 100 px right per step until within 50 px. The card's stored
        /// X and Y are set after the loop. Landing the third card lifts Stop and shows the player's
        /// arrow when the player leads.
        /// </summary>
        private async void PlaceCarteSurMainJoueur(Carte MaCarte, byte place)
        {        
            // Reads the pile marker's laid-out position; the marker sits at the left edge, which
            // is why the loop below only ever moves right.
            int Xd = MyTafrika.Left;
            int Yd = MyTafrika.Top;
            FrameLayout.LayoutParams param = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { param.Gravity = GravityFlags.Left; }
            param.LeftMargin = Xd;
            param.TopMargin = Yd;
            param.Width = CarteWidth;
            param.Height = CarteHeigth;
            MaCarte.LayoutParameters = param;
            LeTapis.AddView(MaCarte);
            int Xf = CollecPositionMainJ[place].X;
            int Yf = CollecPositionMainJ[place].Y;
            while (Yd < Yf)
            {

                await Task.Delay(10);
                if (Math.Abs(Xd - Xf) >= 50)
                {
                    Xd += 100;
                }
                else
                {
                    Xd = Xf;
                }
                Yd += 10;
                param.LeftMargin = Xd;
                param.TopMargin = Yd;
                param.Width = CarteWidth;
                param.Height = CarteHeigth;
                MaCarte.LayoutParameters = param;
                if (Yd - Yf <= 10)
                {
                    param.LeftMargin = Xf;
                    param.TopMargin = Yf;
                    param.Width = CarteWidth;
                    param.Height = CarteHeigth;
                    MaCarte.LayoutParameters = param;
                }
            }
            MaCarte.X = CollecPositionMainJ[place].X;
            MaCarte.Y = CollecPositionMainJ[place].Y;
            // The three cards are animated concurrently, but the third is the last one started,
            // and only it re-enables taps.
            if (place == 2) 
            { 
                Stop = false; if (LePremier == 'J')
                    {
                        flecheJ.Visibility = ViewStates.Visible;
                    }
                
            }
        }
        /// <summary>
        /// Sets the face image for number n (1 to 10) of type T ('F', 'S', 'J' or 'Z'). Any other
        /// number or type leaves the current image unchanged.
        /// </summary>
        private void AffecterImage(Carte Mycarte, byte n, char T)
        {
            if (T == 'F')
            {
                if (n == 1)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz1);
                }
                else if (n == 2)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz2);
                }
                else if (n == 3)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz3);
                }
                else if (n == 4)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz4);
                }
                else if (n == 5)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz5);
                }
                else if (n == 6)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz6);
                }
                else if (n == 7)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz7);
                }
                else if (n == 8)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz8);
                }
                else if (n == 9)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz9);
                }
                else if (n == 10)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Faz10);
                }
            }
            else if (T == 'S')
            {
                if (n == 1)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa1);
                }
                else if (n == 2)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa2);
                }
                else if (n == 3)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa3);
                }
                else if (n == 4)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa4);
                }
                else if (n == 5)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa5);
                }
                else if (n == 6)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa6);
                }
                else if (n == 7)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa7);
                }
                else if (n == 8)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa8);
                }
                else if (n == 9)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa9);
                }
                else if (n == 10)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Spa10);
                }
            }
            else if (T == 'J')
            {
                if (n == 1)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro1);
                }
                else if (n == 2)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro2);
                }
                else if (n == 3)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro3);
                }
                else if (n == 4)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro4);
                }
                else if (n == 5)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro5);
                }
                else if (n == 6)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro6);
                }
                else if (n == 7)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro7);
                }
                else if (n == 8)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro8);
                }
                else if (n == 9)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro9);
                }
                else if (n == 10)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Oro10);
                }
            }
            else if (T == 'Z')
            {
                if (n == 1)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup1);
                }
                else if (n == 2)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup2);
                }
                else if (n == 3)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup3);
                }
                else if (n == 4)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup4);
                }
                else if (n == 5)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup5);
                }
                else if (n == 6)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup6);
                }
                else if (n == 7)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup7);
                }
                else if (n == 8)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup8);
                }
                else if (n == 9)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup9);
                }
                else if (n == 10)
                {
                    Mycarte.SetImageResource(Resource.Drawable.Zup10);
                }
            }
        }
        /// <summary>
        /// Same as the player's version but moving up toward the opponent's slot at the top, 100 px
        /// per step vertically and horizontally, and snapping once within 50 px vertically. It does
        /// not touch Stop.
        /// </summary>
        private async void PlaceCarteSurMainApp(Carte MaCarte, byte place)
        {
            int Xd = MyTafrika.Left;
            int Yd = MyTafrika.Top;
            FrameLayout.LayoutParams param = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { param.Gravity = GravityFlags.Left; }
            param.LeftMargin = Xd;
            param.TopMargin = Yd;
            param.Width = CarteWidth;
            param.Height = CarteHeigth;
            MaCarte.LayoutParameters = param;
            LeTapis.AddView(MaCarte);
            int Xf = CollecPositionMainA[place].X;
            int Yf = CollecPositionMainA[place].Y;
            // The opponent's slots are above the pile marker, so the card only moves upward.
            while (Yd > Yf)
            {
                await Task.Delay(10);
                if (Math.Abs(Xd - Xf) >= 50)
                {                    
                        Xd += 100;    
                }
                else
                {
                    Xd = Xf;
                }
                Yd -= 100;
                param.LeftMargin = Xd;
                param.TopMargin = Yd;
                param.Width = CarteWidth;
                param.Height = CarteHeigth;
                MaCarte.LayoutParameters = param;
                if ( Yd - Yf <= 50)
                {
                    param.LeftMargin = Xf;
                    param.TopMargin = Yf;
                    param.Width = CarteWidth;
                    param.Height = CarteHeigth;
                    MaCarte.LayoutParameters = param;
                }
            }
            MaCarte.X = CollecPositionMainA[place].X;
            MaCarte.Y = CollecPositionMainA[place].Y;
        }
        /// <summary>
        /// Sizes the layout from the screen. The board gets what remains after the ad strip (a
        /// twelfth of the height), three strips of a twentieth each and 2 px. A card is a sixth of
        /// the board high and a fifth of the screen wide. It also places the pile marker at the
        /// left middle and the two capture piles at the top and bottom left.
        /// </summary>
        private void LesMesures()
        {
            // Example: 2400 px high gives 2400 − 200 − 3 × 120 − 2 = 1838.
            TapisHeigth = ScreenHeigth - (ScreenHeigth / 12) - 3 * (ScreenHeigth / 20) - 2;
            // Example: TapisHeigth 1838 gives CarteHeigth 306, and ScreenWidth 1080 gives
            // CarteWidth 216.
            CarteHeigth = TapisHeigth / 6;
            CarteWidth = ScreenWidth / 5;
           
            // The ad strip's height matches the amount subtracted for it in TapisHeigth.
            LinearLayout.LayoutParams MesureHautGrillePub = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            MesureHautGrillePub.Width = ScreenWidth;
            MesureHautGrillePub.Height = ScreenHeigth / 12;
            GrillePub.LayoutParameters = MesureHautGrillePub;
            LinearLayout.LayoutParams MesureHautGrilleMenu = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            MesureHautGrilleMenu.Width = ScreenWidth;
            MesureHautGrilleMenu.Height = ScreenHeigth / 20;
            GrilleMenu.LayoutParameters = MesureHautGrilleMenu;

            // The web panel starts collapsed; the other-apps menu entry expands it.
            LinearLayout.LayoutParams ML = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            ML.Width = 0;
            ML.Height = 0;
            ZonePageWeb.LayoutParameters = ML;

            
            // The menu, opponent and player strips each take a twentieth of the height, the three
            // strips counted in TapisHeigth.
            AppZone.LayoutParameters = MesureHautGrilleMenu;
            JoueurZone.LayoutParameters = MesureHautGrilleMenu;
  
            LinearLayout.LayoutParams MesureLeTapis = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            MesureLeTapis.Width = ScreenWidth;
            MesureLeTapis.Height = TapisHeigth;
            LeTapis.LayoutParameters = MesureLeTapis;

            FrameLayout.LayoutParams dl = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { dl.Gravity = GravityFlags.Left; }
            dl.LeftMargin = -5;
            // Centres the pile marker vertically. Example: 1838 / 2 − 306 / 2 = 919 − 153 = 766.
            dl.TopMargin = TapisHeigth / 2 - CarteHeigth / 2;    
            dl.Width = CarteWidth;
            dl.Height = CarteHeigth;
            MyTafrika.LayoutParameters = dl;
            LeTapis.AddView(MyTafrika);
            
            FrameLayout.LayoutParams FLA = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { FLA.Gravity = GravityFlags.Left; }
            FLA.LeftMargin = -5;
            // The opponent's pile sits at the top left; the player's pile, placed next, sits at
            // the bottom left with its bottom 10 px above the board's edge.
            FLA.TopMargin = 10;
            FLA.Width = CarteWidth;
            FLA.Height = CarteHeigth;
            AppRecette.LayoutParameters = FLA;
            AppRecette.LeText = "0";
            AppRecette.Visibility = ViewStates.Invisible;
            LeTapis.AddView(AppRecette);
            FrameLayout.LayoutParams FLJ = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { FLJ.Gravity = GravityFlags.Left; }
            FLJ.LeftMargin = -5;
            FLJ.TopMargin = TapisHeigth - CarteHeigth - 10;
            FLJ.Width = CarteWidth;
            FLJ.Height = CarteHeigth;
            JoueurRecette.LayoutParameters = FLJ;
            JoueurRecette.LeText = "0";
            JoueurRecette.Visibility = ViewStates.Invisible;
            LeTapis.AddView(JoueurRecette);
            // Arabic uses a different arrow glyph and aligns the opponent's name to the right.
            if (Langue == 'A')
            {
                flecheA.Text = " ☚ ";
                flecheJ.Text = " ☚ ";
                tvAdverser.Gravity= GravityFlags.Right;
            }
        }
        /// <summary>
        /// Picks the opponent's name as a random line of a bundled asset chosen by language. The
        /// file is read twice: once to count the lines, then again to return the line whose 1-based
        /// number was drawn. With an empty file the draw is 1, no line matches, and the previous
        /// name stays.
        /// </summary>
        private void AffecteAdverse()
        {
           
            AssetManager Am = this.Assets;
            string FichierPrenoms = string.Empty;
            if (Langue == 'A')
            {
                FichierPrenoms = "PrenomAr.txt";
            }
            else if (Langue == 'S')
            {
                FichierPrenoms = "PrenomEs.txt";
            }
            else
            {
                FichierPrenoms = "Prenom.txt";
            }
            int Nblines = 0;
            // First pass: counts lines only.
            using (StreamReader f = new StreamReader(Am.Open(FichierPrenoms)))
            {
                while (f.ReadLine() != null)
                {
                    Nblines++;
                }
            }
            // Next's upper bound is exclusive, so the draw covers 1 to Nblines. Example: 50 lines
            // give a value from 1 to 50.
            int randomNumber = new Random().Next(1, Nblines + 1);
            Nblines = 0;
            // Second pass: stops at the drawn line and shows it.
            using (StreamReader f = new StreamReader(Am.Open(FichierPrenoms)))
            {
                string str;
                while ((str = f.ReadLine()) != null)
                {
                    Nblines ++;
                    if (randomNumber == Nblines)
                    {
                        Adverser = str;
                        tvAdverser.Text = Adverser ;
                        return ;
                    }
                }
            }    
        }
        /// <summary>
        /// Animates a captured card to the mover's pile at the left edge, 80 px vertically and 200
        /// px leftwards per 10 ms step, snapping and detaching the view once within 50 px
        /// vertically. The opponent's card is turned face down first. After the loop, nb is added
        /// to the pile count, the pile is shown, and LR records this side as the last capturer.
        /// </summary>
        private async void DeplacerVersLaRecette(Carte MaCarte, bool Joueur, byte nb)
        {
            // Starts from the view's laid-out position rather than its stored slot coordinates.
            int Xd = MaCarte.Left;
            int Yd = MaCarte.Top;
            FrameLayout.LayoutParams param = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            if (Langue == 'A') { param.Gravity = GravityFlags.Left; }
            int Xf;
            int Yf;
            if (Joueur)
            {
                
                Xf = JoueurRecette.Left;
                Yf = JoueurRecette.Top;
                
                while (Yd < Yf)
                {
                    await Task.Delay(10);
                    if (Math.Abs(Xd - Xf) >= 50)
                    {
                            // The piles are at the left edge, so the card only ever moves left
                            // while far from the pile's X.
                            Xd -= 200;
                        
                    }
                    else
                    {
                        Xd = Xf;
                    }
                    Yd += 80;
                    param.LeftMargin = Xd;
                    param.TopMargin = Yd;
                    param.Width = MaCarte.Width;
                    param.Height = MaCarte.Height;
                    MaCarte.LayoutParameters = param;
                    if (Yf - Yd <= 50)
                    {
                        param.LeftMargin = Xf;
                        param.TopMargin = Yf;
                        param.Width = MaCarte.Width;
                        param.Height = MaCarte.Height;
                        MaCarte.LayoutParameters = param;
                        LeTapis.RemoveView(MaCarte);
                    }
                }
                // Recette.LeText parses the new count and redraws it. Example: 6 plus a 4-card
                // capture gives 10.
                JoueurRecette.LeText = Convert.ToString(Convert.ToInt16(JoueurRecette.LeText) + nb);
                JoueurRecette.Visibility = ViewStates.Visible;
                // Recorded after the animation, so the last capture to finish animating decides
                // who receives the leftover table cards.
                LR = 'J';
            }

            else
            {
                Xf = AppRecette.Left;
                Yf = AppRecette.Top;
                while (Yd > Yf)
                {
                    await Task.Delay(10);
                    if (Math.Abs(Xd - Xf) >= 50)
                    {                       
                            Xd -= 200;                        
                    }
                    else
                    {
                        Xd = Xf;
                    }
                    Yd -= 80;
                    param.LeftMargin = Xd;
                    param.TopMargin = Yd;
                    param.Width = MaCarte.Width;
                    param.Height = MaCarte.Height;
                    MaCarte.LayoutParameters = param;
                    if (Yd - Yf <= 50)
                    {
                        param.LeftMargin = Xf;
                        param.TopMargin = Yf;
                        param.Width = MaCarte.Width;
                        param.Height = MaCarte.Height;
                        MaCarte.LayoutParameters = param;
                        // Turned face down before it leaves the board.
                        MaCarte.SetImageResource(Resource.Drawable.DosAppcarte);
                        LeTapis.RemoveView(MaCarte);
                    }
                }
                AppRecette.LeText = Convert.ToString(Convert.ToInt16(AppRecette.LeText) + nb);
                AppRecette.Visibility = ViewStates.Visible;
                LR = 'A';
            }
        }
        /// <summary>
        /// Appends one entry for each number 1 to 10 of each of the four types, 40 in all. It does
        /// not clear the list, so it must be empty beforehand to hold exactly 40.
        /// </summary>
        private void ChargerLesCartes()
        {
            for (byte i = 1; i <= 10; i++)
            {
                LesCartes cartes = new LesCartes();
                cartes.Num = i;
                cartes.Type = 'F';
                CollecTotalCarte.Add(cartes);
            }
            for (byte i = 1; i <= 10; i++)
            {
                LesCartes cartes = new LesCartes();
                cartes.Num = i;
                cartes.Type = 'S';
                CollecTotalCarte.Add(cartes);
            }
            for (byte i = 1; i <= 10; i++)
            {
                LesCartes cartes = new LesCartes();
                cartes.Num = i;
                cartes.Type = 'J';
                CollecTotalCarte.Add(cartes);
            }
            for (byte i = 1; i <= 10; i++)
            {
                LesCartes cartes = new LesCartes();
                cartes.Num = i;
                cartes.Type = 'Z';
                CollecTotalCarte.Add(cartes);
            }
        }
        /// <summary>
        /// Converts the display width from pixels to density-independent pixels and requests an
        /// anchored adaptive banner of that width. Example: 1080 px at density 2.75 gives 392 dp
        /// after truncation.
        /// </summary>
        private Android.Gms.Ads.AdSize getAdSize()
        {
            Android.Views.Display display = WindowManager.DefaultDisplay;
            Android.Util.DisplayMetrics displayMetrics = new Android.Util.DisplayMetrics();
            display.GetMetrics(displayMetrics);
            float screenWidthPixels = displayMetrics.WidthPixels;
            float screenDensity = displayMetrics.Density;
            int screenWidthDp = (int)(screenWidthPixels / screenDensity);
            
            return AdSize.GetPortraitAnchoredAdaptiveBannerAdSize(this, screenWidthDp);
        }
        /// <summary>
        /// Creates a banner ad in the top strip, sizes it with getAdSize and starts loading.
        /// </summary>
        private void PubBanner()
        {
            Android.Gms.Ads.AdView adview = new Android.Gms.Ads.AdView(this);
            adview.AdUnitId = "YOUR_BANNER_AD_UNIT_ID";
            GrillePub.AddView(adview);
            Android.Gms.Ads.AdRequest adRequest = new Android.Gms.Ads.AdRequest.Builder().Build();
            Android.Gms.Ads.AdSize adSize = getAdSize();
            adview.AdSize = adSize;
            adview.LoadAd(adRequest);
        }
        /// <summary>
        /// Requests an interstitial; InterstitialCallbackinherit shows it as soon as it loads, so
        /// FinTafrikaa does not wait for it.
        /// </summary>
        private void LanceLaPub()
        {
            InterstitialAd.Load(this, "YOUR_INTERSTITIAL_AD_UNIT_ID", new AdRequest.Builder().Build(), new InterstitialCallbackinherit());
        }
    }
}
