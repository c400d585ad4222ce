using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace IxbeNix.Main.Classes
{
    /// <summary>Unzips an update or web site package into a folder.</summary>
    public class ZipFilesProcess
    {
        public bool UnZip(string zipFile, string folder)
        {
            try
            {
                if (!File.Exists(zipFile)) return false;
                Directory.CreateDirectory(folder);
                new FastZip().ExtractZip(zipFile, folder, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
