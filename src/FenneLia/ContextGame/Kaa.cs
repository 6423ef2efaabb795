using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Ronda
{
    public class PositionKaa
    { 
        public int X { get; set; }
        public int Y { get; set; }

        public bool Libre { get; set; }

        
        public PositionKaa()
        {
           

        }
    }
}
