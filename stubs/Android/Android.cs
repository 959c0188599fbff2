// Stand-in for the Android API (Mono.Android), which can't run here: only the members that
// TalleTra.Droid.SaveAndLoad calls, on folders of this machine. External storage is the folder
// that the TALLETRA_STORAGE setting names, else "talletra-storage" in the temp folder.
using System.IO;

namespace Android.OS
{
    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var oDir = new Java.IO.File(System.Environment.GetEnvironmentVariable("TALLETRA_STORAGE") ?? Path.Combine(Path.GetTempPath(), "talletra-storage"));
                oDir.Mkdirs();
                return oDir;
            }
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string parent, string child)
            : this(Path.Combine(parent, child.TrimStart('/')))
        {
        }

        public File(File parent, string child)
            : this(parent.AbsolutePath, child)
        {
        }

        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        public bool Mkdirs()
        {
            if (Exists())
            {
                return false;
            }
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }
    }
}
