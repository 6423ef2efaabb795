using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics.Drawables;
using Android.Renderscripts;
using Android.OS;
using Android.Graphics;
using Android.App;
using Android.Webkit;
using _Microsoft.Android.Resource.Designer;
using static Android.Icu.Text.Transliterator;

namespace Ronda
{
    class Recette : FrameLayout
    {
        public TextView tv;
        public ImageView iv;
        public Recette(Context _Context) : base(_Context)
        {
            iv = new ImageView(_Context);
            iv.SetImageResource(Resource.Drawable.Recette);
            AddView(iv);

            tv = new TextView(_Context);
            tv.SetTextColor(Color.LightBlue);
            tv.TextSize = 30;
            tv.Gravity = GravityFlags.Center;


            AddView(tv);



        }

        public string LeText
        {
            get
            {
                return tv.Text;
            }

            set
            {
                tv.Text = value;

                if (tv.Text == "1")
                {
                    iv.SetImageResource(Resource.Drawable.Rouge);
                }
                else if (tv.Text == "2")
                {
                    iv.SetImageResource(Resource.Drawable.Bleu);
                }
                else
                {
                    iv.SetImageResource(Resource.Drawable.Recette);
                }

            }
        }
    }
}
