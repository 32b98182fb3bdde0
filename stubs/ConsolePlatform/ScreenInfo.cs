// Part of the console stand-in for the phone platform: the size of its screen, which Xamarin.Forms
// asks for, e.g. to decide whether a drawer page splits the screen.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ConsolePlatform
{
    public class ScreenInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(360, 640);

        public override Size ScaledScreenSize => PixelScreenSize;

        public override double ScalingFactor => 1;
    }
}
