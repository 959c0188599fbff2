using System.Threading.Tasks;

namespace TalleTra
{
    /// <summary>
    /// The device's file store; each platform implements it and registers it for DependencyService.
    /// </summary>
    public interface ISaveAndLoad
    {
        Task<string> SavePDF(string filename, byte[] file);
        byte[] LoadPDF(string filename);
        void SaveText(string filename, string text);
        string LoadText(string filename);
        string FolderPath(string filename);
        byte[] ReadAudioFile(string filePath);
    }
}
