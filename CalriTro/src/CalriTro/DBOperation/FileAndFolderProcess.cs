/*
 * Wraps Windows Forms open-file, folder and save dialogs, plus System.IO helpers that check,
 * delete and copy folders. Each dialog method returns the chosen path, or an empty string when the
 * user cancels or anything throws, so callers test for empty instead of catching exceptions.
 * DeleteDirectory and CopyDirectory walk subfolders by calling themselves. Deletion reports
 * success as a bool, while copying reports nothing. ShowDialog throws on a thread that is not
 * single-threaded apartment, and that case also comes back as an empty path.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace CalriTro.DBOperation
{
    class FileAndFolderProcess
    {
        #region Get file path
        /// <summary>
        /// Get file path
        /// </summary>
        /// <returns>filepath</returns>
        public string Get_FilePath()
        {
            string filepath = "";

            try
            {
                // Unlike the typed overload, this one sets no InitialDirectory, so the dialog
                // picks its own starting folder.
                OpenFileDialog opf = new OpenFileDialog();
                opf.Multiselect = false;
                opf.Title = "Please Choose File";
                opf.Filter = "All Files(*.*)|*.*";
                if (opf.ShowDialog() == DialogResult.OK)
                {
                    filepath = opf.FileName;
                }
            }
            catch (Exception)
            {
            }

            return filepath;
        }
        #endregion

        #region Get file path
        /// <summary>
        /// Get file path
        /// </summary>
        /// <param name="pFileType">file extention</param>
        /// <returns>filepath</returns>
        public string Get_FilePath(string pFileType)
        {
            string filepath = "";
            try
            {
                OpenFileDialog opf = new OpenFileDialog();
                opf.InitialDirectory = Environment.CurrentDirectory;
                opf.Multiselect = false;
                opf.Title = "Please Choose File";
                // pFileType is a bare extension with no dot; for example, "txt" gives the filter
                // "All Files(*.txt)|*.txt". A value containing '|' makes the filter invalid, so
                // the setter throws and the method returns an empty path.
                opf.Filter = "All Files(*." + pFileType + ")|*." + pFileType;
                if (opf.ShowDialog() == DialogResult.OK)
                {
                    filepath = opf.FileName;
                }
            }
            catch (Exception)
            {
            }

            return filepath;
        }
        #endregion

        #region Get folder path
        /// <summary>
        /// Get folder path
        /// </summary>
        /// <returns></returns>
        public string Get_FolderPath()
        {
            string folderpath = "";

            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                // Rooting at MyComputer lets the user browse every drive.
                fbd.RootFolder = Environment.SpecialFolder.MyComputer;
                fbd.Description = "Please Choose Folder";
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // The warning is only shown; the empty path is still returned, so callers see
                    // the same value as for a cancel.
                    if (String.IsNullOrEmpty(fbd.SelectedPath))
                    {
                        MessageBox.Show("Folder Path Is Empty", "Error");
                    }
                    folderpath = fbd.SelectedPath;
                }
            }
            catch (Exception)
            {
            }

            return folderpath;
        }
        #endregion

        #region Get savefile path
        /// <summary>
        /// Get savefile path
       /// </summary>
        /// <returns></returns>
        public string Get_SaveFilePath()
        {
            string filepath = "";

            try
            {
                SaveFileDialog sff = new SaveFileDialog();
                sff.InitialDirectory = Environment.CurrentDirectory;
                sff.Title = "Please Choose Path To Save ";
                // With RestoreDirectory false, the dialog is not asked to restore
                // Environment.CurrentDirectory afterwards, and the dialogs here take their
                // InitialDirectory from it.
                sff.RestoreDirectory = false;
                sff.Filter = "All Files(*.*)|*.*";
                if (sff.ShowDialog() == DialogResult.OK)
                {
                    filepath = sff.FileName;
                }
            }
            catch (Exception)
            {
            }

            return filepath;
        }
        #endregion

        #region Get savefile path
        /// <summary>
        /// Get savefile path
        /// </summary>
        /// <param name="pFileType">file extention</param>
        /// <returns></returns>
        public string Get_SaveFilePath(string pFileType)
        {
            string filepath = "";

            try
            {
                SaveFileDialog sff = new SaveFileDialog();
                sff.InitialDirectory = Environment.CurrentDirectory;
                sff.Title = "Please Choose Path To Save ";
                sff.RestoreDirectory = false;
                sff.Filter = "All Files(*." + pFileType + ")|*." + pFileType;
                if (sff.ShowDialog() == DialogResult.OK)
                {
                    filepath = sff.FileName;
                }
            }
            catch (Exception)
            {
            }

            return filepath;
        }
        #endregion

        #region Get Zip FIle path
        /// <summary>
        /// Get zip file path
        /// </summary>
        /// <returns></returns>
        public string Get_ZipFilePath()
        {
            string filepath = "";

            try
            {
                OpenFileDialog opf = new OpenFileDialog();
                opf.InitialDirectory = Environment.CurrentDirectory;
                opf.Multiselect = false;
                opf.Title = "Please Choose IIS Zip Pack";
                // Each semicolon-separated pattern belongs to the same single filter entry, so all
                // three show together.
                opf.Filter = "Zip Files(*.ZIP;*.zip;*.Zip)|*.ZIP;*.zip;*.Zip";
                if (opf.ShowDialog() == DialogResult.OK)
                {
                    filepath = opf.FileName;
                }
            }
            catch (Exception)
            {
            }

            return filepath;
        }
        #endregion

        #region Get file status
        /// <summary>
        /// Get file status
        /// </summary>
        /// <param name="filepath">file path</param>
        /// <returns>true is exist, false not exist</returns>
        public bool Get_FileExist(string filepath)
        {
            // File.Exists returns false rather than throwing for null, empty or inaccessible
            // paths, and it returns false for a directory path.
            return File.Exists(filepath);
        }
        #endregion

        #region Get folder status
        /// <summary>
        /// Get folder status
        /// </summary>
        /// <param name="folderpath">folder path</param>
        /// <returns>true is exist, false not exist</returns>
        public bool Get_FolderExist(string folderpath)
        {
            // Directory.Exists likewise returns false for null, empty or inaccessible paths, and
            // it returns false for a file path.
            return Directory.Exists(folderpath);
        }  
        #endregion

        #region Delete folder
        /// <summary>
        /// Delete folder
        /// </summary>
        /// <param name="folderpath">folder path</param>
        /// <returns>true if deleted, false otherwise</returns>
        public bool DeleteDirectory(string folderpath)
        {
            try
            {
                // A missing folder returns false without touching anything.
                if (Directory.Exists(folderpath))
                {
                    DirectoryInfo dirs = new DirectoryInfo(folderpath);
                    // Only files directly in this folder are deleted here; subfolders are handled
                    // by the recursive call below. A read-only file makes File.Delete throw, which
                    // ends the call with false and keeps the files already removed deleted.
                    foreach (FileInfo fi in dirs.GetFiles())
                    {
                        File.Delete(fi.FullName);
                    }

                    if (dirs.GetDirectories().Length != 0)
                    {
                        foreach (DirectoryInfo di in dirs.GetDirectories())
                        {
                            // Subfolders whose string form contains "$" or "Boot" are skipped and
                            // left in place. The Directory.Delete on this folder then throws
                            // because it is not empty, and the method returns false.
                            if (!di.ToString().Contains("$") && !di.ToString().Contains("Boot"))
                            {
                                // The recursive call's bool result is ignored, so a failed
                                // subfolder shows up only when deleting this folder fails.
                                DeleteDirectory((dirs.ToString() + "\\" + di.ToString()));
                            }
                        }
                    }
                    // Without the recursive flag, Directory.Delete succeeds only on an empty
                    // folder, which is why files and subfolders are removed first.
                    Directory.Delete(folderpath);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region Copy folder to another path
        /// <summary>
        /// Copy folder to another path
        /// </summary>
        /// <param name="srcPath">old folder path</param>
        /// <param name="destPath">new folder path</param>
        public void CopyDirectory(string srcPath, string destPath)
        {
            // An exception stops copying only at the current folder level. Each recursive call has
            // its own catch, so the parent level goes on with its remaining entries.
            try
            {
                // Both folders must already exist; otherwise nothing is copied and no error is
                // reported.
                if (Directory.Exists(srcPath) && Directory.Exists(destPath))
                {
                    DirectoryInfo dir = new DirectoryInfo(srcPath);
                    FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
                    foreach (FileSystemInfo i in fileinfo)
                    {
                        if (i is DirectoryInfo)
                        {
                            // The subfolder is created before recursing because the recursive call
                            // copies nothing unless its destPath already exists.
                            if (!Directory.Exists(destPath + "\\" + i.Name))
                            {
                                Directory.CreateDirectory(destPath + "\\" + i.Name);
                            }
                            CopyDirectory(i.FullName, destPath + "\\" + i.Name);
                        }
                        else
                        {
                            // Overwrite is true, so a destination file with the same name is
                            // replaced.
                            File.Copy(i.FullName, destPath + "\\" + i.Name, true);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
