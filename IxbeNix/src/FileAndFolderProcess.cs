/*
 * Wraps the Windows Forms open, save and folder dialogs so that each returns the chosen path, or
 * an empty string when the user cancels or the dialog fails, and adds helpers that test for,
 * recursively delete and recursively copy files and folders. Callers must check for the empty
 * string before using a path. The dialog helpers keep no state between calls, while
 * DeleteDirectory and CopyDirectory call themselves once per subfolder. Apart from CopyDirectory,
 * which rethrows, errors come back as empty strings or false.
 */
using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// 2017/3/23 [V2.3.5.168] MSM IIS EXPRESS自动安装工具
/// </summary>
class FileAndFolderProcess
{
    /// <summary>
    /// 获取路径 改写任意格式文件
    /// </summary>
    /// <returns></returns>
    public string Get_FilePath()
    {
        // Stays empty unless the user confirms, so both a cancel and an exception yield an empty
        // string.
        string pFilePath = "";
        try
        {
            OpenFileDialog pFile = new OpenFileDialog();
            pFile.Multiselect = false;
            pFile.Title = "Please Choose File";
            pFile.Filter = "All Files(*.*)|*.*";
            if (pFile.ShowDialog() == DialogResult.OK)
            {
                pFilePath = pFile.FileName;
            }
        }
        catch (Exception ex)
        {
        }
        return pFilePath;
    }

    /// <summary>
    /// 获取路径，自定义文件格式
    /// </summary>
    /// <param name="pFileType">txt</param>
    /// <returns></returns>
    public string Get_FilePath(string pFileType)
    {
        string pFilePath = "";
        try
        {
            OpenFileDialog pFile = new OpenFileDialog();
            pFile.InitialDirectory = Environment.CurrentDirectory;
            pFile.Multiselect = false;
            pFile.Title = "Please Choose File";
            // Builds a description|pattern filter; for "txt" this gives "All Files(*.txt)|*.txt",
            // so the argument is passed without a leading dot.
            pFile.Filter = "All Files(*." + pFileType + ")|*." + pFileType;
            if (pFile.ShowDialog() == DialogResult.OK)
            {
                pFilePath = pFile.FileName;
            }
        }
        catch (Exception ex)
        {
        }
        return pFilePath;
    }

    /// <summary>
    /// 获取路径，自定义文件夹
    /// </summary>
    /// <returns></returns>
    public string Get_FolderPath()
    {
        string pFolderPath = "";
        try
        {
           
            FolderBrowserDialog pFolder = new FolderBrowserDialog();
            pFolder.RootFolder = System.Environment.SpecialFolder.MyComputer;
            pFolder.Description = "Please Choose Folder";
            pFolder.ShowNewFolderButton = true;
            if (pFolder.ShowDialog() == DialogResult.OK)
            {
                // The warning is only shown, and the empty path is still returned to the caller.
                if (string.IsNullOrEmpty(pFolder.SelectedPath))
                {
                    System.Windows.Forms.MessageBox.Show("Folder Path Is Empty","Error");
                }
                pFolderPath = pFolder.SelectedPath;
            }
        }
        catch (Exception ex)
        {
        }
        return pFolderPath;
    }

    /// <summary>
    /// 获取保存文件的路径 典型的用法如保存修改过的TXT文件
    /// </summary>
    /// <returns></returns>
    public string Get_SaveFilePath()
    {
        string SaveFilePath = "";
        try
        {
            SaveFileDialog file = new SaveFileDialog();
            file.InitialDirectory = Environment.CurrentDirectory;
            file.Title = "Please Choose Path To Save ";
            // Lets the process working directory follow the folder the user browsed to, which
            // later dialogs that start from Environment.CurrentDirectory then open in.
            file.RestoreDirectory = false;
            file.Filter = "All Files(*.*)|*.*";
            if (file.ShowDialog() == DialogResult.OK)
            {
                SaveFilePath = file.FileName;
            }
        }
        catch (Exception ex)
        {
        }
        return SaveFilePath;
    }

    /// <summary>
    /// 获取保存文件的路径 ，自定义文件格式
    /// </summary>
    /// <returns></returns>
    public string Get_SaveFilePath(string pFileType)
    {
        string SaveFilePath = "";
        try
        {
            SaveFileDialog file = new SaveFileDialog();
            file.InitialDirectory = Environment.CurrentDirectory;
            file.Title = "Please Choose Path To Save ";
            file.RestoreDirectory = false;
            file.Filter = "All Files(*." + pFileType + ")|*." + pFileType;
            if (file.ShowDialog() == DialogResult.OK)
            {
                SaveFilePath = file.FileName;
            }
        }
        catch (Exception ex)
        {
        }
        return SaveFilePath;
    }

    /// <summary>
    /// 获取zip文件路径
    /// </summary>
    /// <returns></returns>
    public string Get_ZipFilePath()
    {
        string SaveFilePath = "";
        try
        {
            OpenFileDialog pFile = new OpenFileDialog();
            pFile.InitialDirectory = Environment.CurrentDirectory;
            pFile.Multiselect = false;
            pFile.Title = "Please Choose IIS Zip Pack";
            // Only files ending in .zip, in the three listed casings, appear in the dialog.
            pFile.Filter = "Zip Files(*.ZIP;*.zip;*.Zip)|*.ZIP;*.zip;*.Zip";
            if (pFile.ShowDialog() == DialogResult.OK)
            {
                SaveFilePath = pFile.FileName;
            }
        }
        catch (Exception ex)
        {
        }
        return SaveFilePath;
    }

    /// <summary>
    /// 判断文件是否存在
    /// </summary>
    /// <param name="filepath">文件地址</param>
    /// <returns></returns>
    public bool Get_FileExist(string filepath)
    {
        return File.Exists(filepath);
    }

    /// <summary>
    /// 判断文件夹是否存在
    /// </summary>
    /// <param name="folderpath">文件夹目录</param>
    /// <returns></returns>
    public bool Get_FolderExist(string folderpath)
    {
        return Directory.Exists(folderpath);
    }

    /// <summary>
    /// 删除文件夹
    /// </summary>
    /// <param name="folderpath"></param>
    /// <returns></returns>
    public bool DeleteDirectory(string folderpath)
    {
        try
        {
            // A missing folder returns false without doing anything, so false does not tell a
            // missing folder from a failed delete.
            if (Directory.Exists(folderpath))
            {
                DirectoryInfo di = new DirectoryInfo(folderpath);//创建文件夹实例
                FileInfo[] file = di.GetFiles();//获取当前文件夹所有文件
                foreach (FileInfo fi in file)
                //循环遍历所有文件，进行所有文件删除，包括隐藏文件
                {
                    // File.Delete throws on a read-only file, which ends the whole call through
                    // the catch with false and leaves the tree partly deleted.
                    File.Delete(fi.FullName);
                }
                if (di.GetDirectories().Length != 0)
                //判断当前文件夹下是否存在子文件夹
                {
                    foreach (DirectoryInfo dif in di.GetDirectories())
                    //循环遍历所有子文件夹
                    {
                        // Subfolders whose names contain "$" or "Boot" are left in place; when one
                        // is skipped the folder is still not empty, Directory.Delete below throws,
                        // and the method returns false.
                        if (!dif.ToString().Contains("$") && !dif.ToString().Contains("Boot"))
                        {
                            // The recursive result is not checked; a child that cannot be emptied
                            // leaves its parent non-empty, so the failure shows up at the parent's
                            // Directory.Delete.
                            DeleteDirectory(di.ToString() + "\\" + dif.ToString());
                        }
                        //递归调用删除文件夹的方法
                    }
                }
                // Directory.Delete without the recursive flag removes only an empty folder, which
                // is why files and subfolders are cleared first.
                Directory.Delete(folderpath);//当循环跳出，文件夹删除完成。删除文件夹
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            return false;
        }
    }

    /// <summary>
    /// 拷贝文件夹
    /// </summary>
    /// <param name="srcPath"></param>
    /// <param name="destPath"></param>
    public void CopyDirectory(string srcPath, string destPath)
    {
        try
        {
            // Both folders must already exist; if either is missing the method returns without
            // copying or reporting anything.
            if (Directory.Exists(srcPath) && Directory.Exists(destPath))
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();    
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)
                    {
                        if (!Directory.Exists(destPath + "\\" + i.Name))
                        {
                            // The target subfolder is created before recursing because the
                            // recursive call copies nothing when its destination does not exist.
                            Directory.CreateDirectory(destPath + "\\" + i.Name);
                        }
                        CopyDirectory(i.FullName, destPath + "\\" + i.Name);
                    }
                    else
                    {
                        // Files already at the target are overwritten.
                        File.Copy( i.FullName, destPath + "\\" + i.Name, true);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Unlike the other helpers, errors here reach the caller, possibly after part of the
            // tree has been copied.
            throw;
        }
    }
}
