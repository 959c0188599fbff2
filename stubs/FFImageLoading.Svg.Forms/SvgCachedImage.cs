// Stand-in for FFImageLoading.Svg.Forms (not served by NuGet here): an image view that
// frmFirstNavigation.xaml names; it shows its Source as a plain Xamarin.Forms Image does.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
