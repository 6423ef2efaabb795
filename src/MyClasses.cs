/*
 * Defines the small types behind the board: a card view with its number, type and stored slot, a
 * table slot with a free flag, a pile view that keeps its count in a hidden TextView and displays
 * it capped at 20, a deck entry, and two ad callbacks. Recette reads its asset manager from
 * MainActivity.instance, so the activity must set that field before the first Recette is created.
 */
using Android.Content;
using Android.Graphics;
using Android.Gms.Ads.Interstitial;
using Android.Widget;
using Java.Lang;
using System;


namespace Ronda
{
    /// <summary>
    /// X and Y are int properties holding the slot coordinates the animations use as margins,
    /// separate from the view's drawn position. IndicePositionKaa is the table slot index, or 20
    /// for a card in a hand.
    /// </summary>
    public class Carte : Android.Widget.ImageView
    {
        public byte Num { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public char Type { get; set;}
        public byte IndicePositionKaa { get; set; }
        Android.Widget.RelativeLayout.LayoutParams param = new Android.Widget.RelativeLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
        public Carte(Context ctx) : base(ctx)
        {
            LayoutParameters = param;
        }      
    }
    public class PositionKaa
    {
        public bool Libre { get; set; }
        public int X { get; set; }
        public int Y { get; set; }

    }       
    public class Recette : Android.Widget.RelativeLayout
    {    
        RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
       /// <summary>
       /// Static, so it is read from MainActivity.instance once, when the type is first used.
       /// </summary>
       static Android.Content.Res.AssetManager Am = MainActivity.instance.Assets;
        Android.Graphics.Typeface font = Typeface.CreateFromAsset(Am, "OCRAEXT.ttf");
        Android.Graphics.Typeface font2 = Typeface.CreateFromAsset(Am, "DJ.ttf");
        public Recette(Context ctx) : base(ctx)
        {
            tv1 = new TextView(ctx);
            LayoutParameters = param;
            SetBackgroundResource(Resource.Drawable.Goutte);

        }
        /// <summary>
        /// LeText and Text both parse the value into MaValeur and redraw; reading returns the
        /// stored number as text.
        /// </summary>
        public string LeText 
        {
            get
            {
                return Text;
            }          
            set
            {
                Text = value;
            }
        }
        public new string Text 
        {
            get
            {              
               return MaValeur.ToString();               
            }
            set
            {
                MaValeur =Convert.ToInt16(value);                
                SetText(value);
            }
        }
        /// <summary>
        /// Replaces the displayed text view. Counts above 20 show as 20, and zero uses a smaller
        /// font offset by the view's current size.
        /// </summary>
        public new void SetText(string n) 
        {            
            RemoveAllViews();
            TextView text = new TextView(Context);
            if (MaValeur > 20)
            {
                text.Text = "20 ";
            }
            else
            {
                text.Text = n;
            }            
            text.SetTextColor(Color.White);
            text.SetTypeface(font2,TypefaceStyle.Bold) ;
            if (MaValeur == 0)
            {
                text.SetTextSize(Android.Util.ComplexUnitType.Sp,  22f);
                
                text.SetX(this.Width / 5);
                text.SetY(this.Height / 3);
            }
            else
            {
                text.SetTextSize(Android.Util.ComplexUnitType.Sp, 26f);
                text.SetX(this.Width / 8);
            }
            AddView(text);
        }
        /// <summary>
        /// Never added to the layout; it only holds the count as text for MaValeur.
        /// </summary>
        TextView tv1;
        
        public short MaValeur 
        { 
            get
            {
                return Convert.ToInt16(tv1.Text);
            }
            
            set
            {
                tv1.Text = Convert.ToString(value);
            }
        }

    }
    public class LesCartes
    {
        public byte Num { get; set; }
        public Char Type { get; set; }
    }
    /// <summary>
    /// Shows the interstitial over the activity as soon as it loads.
    /// </summary>
    public class InterstitialCallbackinherit : InterstitialAdLoadCallback
    {
        public override void OnAdLoaded(InterstitialAd interstitialAd)
        {
            base.OnAdLoaded(interstitialAd);
            interstitialAd.FullScreenContentCallback = new PubCallbackinherit();
            interstitialAd.Show(MainActivity.instance);
        }

    }
    public class PubCallbackinherit : Android.Gms.Ads.FullScreenContentCallback
    {
        public override void OnAdFailedToShowFullScreenContent(Android.Gms.Ads.AdError p0)
        {
            base.OnAdFailedToShowFullScreenContent(p0);
        }

        public override void OnAdDismissedFullScreenContent()
        {
            base.OnAdDismissedFullScreenContent();
        }
    }
}
