/*
 * Android side of the shared ISaveAndLoad service, registered through the assembly Dependency
 * attribute so Xamarin.Forms DependencyService can resolve it. PDFs are written and read as raw
 * bytes in the MyDocuments folder, text files in the external storage root, and audio is read from
 * any full path given. SavePDF and LoadPDF resolve the same folder, so a name saved by one is
 * found by the other.
 */
using System;
using System.IO;

using Xamarin.Forms;
using Environment = System.Environment;
using Android.OS;

[assembly: Dependency(typeof(TalleTra.Droid.SaveAndLoad))]

namespace TalleTra.Droid
{
    public class SaveAndLoad : ISaveAndLoad
    {
        
        public static Java.IO.File _file;
        public static Java.IO.File _dir;
        string filePath;
        string documentsPath;
        /// <summary>
        /// Builds an IXLANIX folder under MyDocuments and names a file after the current time.
        /// </summary>
        void CreateDirectoryForRecording()
        {
            try
            {
                _dir = new Java.IO.File(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "IXLANIX");
                if (!_dir.Exists())
                {
                    _dir.Mkdirs();
                }
                // The hh pattern is a 12-hour clock, so 15:04:05 gives 030405.
                _file = new Java.IO.File(_dir, "/" + System.DateTime.Now.ToString("yyyyMMddhhmmss") + ".PDF");
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Runs synchronously because nothing is awaited. A failed write is thrown on to the
        /// caller, so a path is only returned for a file that was written.
        /// </summary>
        public async System.Threading.Tasks.Task<string> SavePDF(string filename, byte[] file)
        {
            try
            {
                documentsPath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                filePath = System.IO.Path.Combine(documentsPath, filename);
                // Creates or overwrites the file with the whole array.
                File.WriteAllBytes(filePath, file);
                // Reopening for read means an unreadable file throws here and reaches the caller.
                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    if (File.Exists(filePath) == true)
                    {
                        return filePath;
                    }
                    else
                    {
                        return filePath;
                    }
                }
            }
            catch (Exception e)
            {
              var MyException = e.Message;
              throw;
            }
        }
        /// <summary>
        /// A missing file makes ReadAllBytes throw rather than return empty.
        /// </summary>
        public byte[] LoadPDF(string filename)
        {
            string documentsPath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            string filePath = System.IO.Path.Combine(documentsPath, filename);

            byte[] pdf_bytes = File.ReadAllBytes(filePath);
            return pdf_bytes;
        }
        public void SaveText(string filename, string text)
        {
            // Text lives in the external storage root, a different folder from the PDFs.
            var path = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, filename);
            File.WriteAllText(path, text);
        }
        public string LoadText(string filename)
        {
            var filePath = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, filename);
            var text= File.ReadAllText(filePath);

            return text;
        }

        public string FolderPath(string filename)
        {
            // Every call throws, so callers must not rely on it.
            throw new NotSupportedException();
        }

        public byte[] ReadAudioFile(string filePath)
        {
            // The size is read first so one ReadBytes call asks for the whole file.
            long length = new System.IO.FileInfo(filePath).Length;
            using (var reader = new System.IO.BinaryReader(new FileStream(filePath, FileMode.Open, FileAccess.Read)))
            {
                return reader.ReadBytes((int)length);
            }
        }
    }
}
