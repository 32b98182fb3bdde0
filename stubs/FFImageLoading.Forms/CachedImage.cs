// Stand-in for FFImageLoading.Forms' CachedImage (the package is not served here): an Image with
// the two settings the app's XAML gives it. Caching and downsampling are the real library's work.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        /// <summary>
        /// Shown while Source loads.
        /// </summary>
        public ImageSource LoadingPlaceholder { get; set; }

        public bool DownsampleToViewSize { get; set; }
    }
}
