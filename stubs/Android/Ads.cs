// Stand-in for Google Mobile Ads, written from what src/ calls: the banner loads, an interstitial loads for any unit id,
// and Show covers the activity (pausing it) until the Phone's Back() dismisses it.
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdView : View
    {
        string etat = "";
        public AdView(Context context) : base(context) { }
        public string AdUnitId { get; set; }
        public AdSize AdSize { get; set; }
        public void LoadAd(AdRequest adRequest)
        {
            etat = " loaded";
            Context.Phone.Log("banner " + AdUnitId + etat);
        }
        internal override string Decrit() => " banner " + AdUnitId + etat;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static AdSize GetPortraitAnchoredAdaptiveBannerAdSize(Context context, int width) => new AdSize();
    }

    public class AdError { }

    public class FullScreenContentCallback
    {
        public virtual void OnAdFailedToShowFullScreenContent(AdError p0) { }
        public virtual void OnAdDismissedFullScreenContent() { }
    }
}

namespace Android.Gms.Ads.Interstitial
{
    public class InterstitialAd
    {
        internal string Unite;
        public FullScreenContentCallback FullScreenContentCallback { get; set; }
        /// <summary>
        /// Calls OnAdLoaded through the UI thread's queue for any unit id and never reports a
        /// failure, where the real SDK loads over the network and may call OnAdFailedToLoad
        /// instead.
        /// </summary>
        public static void Load(Context context, string adUnitId, AdRequest adRequest, InterstitialAdLoadCallback loadCallback) =>
            context.Phone.Post(() => loadCallback.OnAdLoaded(new InterstitialAd { Unite = adUnitId }));
        public void Show(Activity activity) => activity.Phone.Montre(this, activity);
    }

    public class InterstitialAdLoadCallback
    {
        public virtual void OnAdLoaded(InterstitialAd interstitialAd) { }
    }
}
