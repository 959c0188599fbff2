// Stand-in for Plugin.Media (Xam.Plugin.Media, not served by NuGet here). The camera and the
// gallery are a device: both hand back the photo file named by the TALLETRA_PHOTO setting, or
// null, as a cancelled pick, when none is set.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaDevice Current { get; } = new MediaDevice();
    }

    public class MediaDevice
    {
        public bool IsCameraAvailable => true;

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Photo());

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options) => Task.FromResult(Photo());

        static MediaFile Photo()
        {
            string sPath = Environment.GetEnvironmentVariable("TALLETRA_PHOTO");
            return string.IsNullOrEmpty(sPath) ? null : new MediaFile(sPath);
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public int CompressionQuality { get; set; }
        public int CustomPhotoSize { get; set; }
    }

    public class PickMediaOptions
    {
    }

    public class MediaFile
    {
        readonly string sPath;

        public MediaFile(string path)
        {
            sPath = path;
        }

        public Stream GetStream() => File.OpenRead(sPath);
    }
}
