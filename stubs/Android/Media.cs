// Stand-in for Android's colours, typefaces and media player, written from what src/ calls: a sound is a log line.
using Android.Content;
using Android.Content.Res;
using StandIn;

namespace Android.Graphics
{
    public readonly record struct Color(string Nom)
    {
        public static Color White => new Color("White");
        public static Color Gold => new Color("Gold");
        public static Color GreenYellow => new Color("GreenYellow");
        public static Color LightGreen => new Color("LightGreen");
        public static Color LightBlue => new Color("LightBlue");
        public static Color Red => new Color("Red");
        public static Color Blue => new Color("Blue");
    }

    public enum TypefaceStyle { Bold }

    public class Typeface
    {
        Typeface() { }
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            mgr.Open(path).Dispose();
            return new Typeface();
        }
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
        Phone phone;
        string nom;
        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer { phone = context.Phone, nom = context.Phone.Nom(resid) };
        /// <summary>
        /// Only writes the sound's resource name to the log and plays nothing, unlike Android's
        /// MediaPlayer.
        /// </summary>
        public void Start() => phone.Log("sound " + nom);
        public void Dispose() { }
    }
}
