/*
 * Reads and writes key-value pairs in INI files through the Windows GetPrivateProfileString and
 * WritePrivateProfileString functions. The two-argument read and three-argument write work on a
 * fixed config file inside a folder taken from the registry, creating the file if needed, while
 * the overloads that take a path use that file directly. Failures return an empty string on read
 * and are dropped on write.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;

public class INIClass
{
    /**//// <summary>
    /// 写INI文件
    /// </summary>
    /// <param name="section"></param>
    /// <param name="key"></param>
    /// <param name="val"></param>
    /// <param name="filePath"></param>
    /// <returns></returns>
    [DllImport("kernel32")]
    private static extern long WritePrivateProfileString(string section, string key,
    string val, string filePath);

    /**//// <summary>
    /// 读INI文件
    /// </summary>
    /// <param name="section"></param>
    /// <param name="key"></param>
    /// <param name="def"></param>
    /// <param name="retVal"></param>
    /// <param name="size"></param>
    /// <param name="filePath"></param>
    /// <returns></returns>
    [DllImport("kernel32")]
    private static extern int GetPrivateProfileString(string section, string key,
    string def, System.Text.StringBuilder retVal, int size, string filePath);

    #region 构造与属性
    /// <summary>
    /// Holds the config file path most recently built by the registry-based read or write; the
    /// overloads that take a path neither read nor set it.
    /// </summary>
    private string sPath = "";
    public INIClass()
    {
        
    }
    #endregion

    #region 获取注册表地址
    /// <summary>
    /// 获取注册表地址
    /// </summary>
    /// <returns></returns>
    public string Get_LogPath()
    {
        string value = "";
        try
        {
            // Looks under the 32-bit registry view for the RootDirectory value; a missing key or
            // value, or an error opening it, leaves the result empty.
            RegistryKey rsg = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\TORRINOR\\IxbeNix");
            if (rsg != null)
            {
                object findValue = rsg.GetValue("RootDirectory");
                if (findValue != null)
                {
                    value = findValue.ToString();
                }
            }
        }
        catch (Exception ex)
        {

        }
        if (value.Length <= 0)
        {
            // The fallback ends in a backslash because callers append the file name directly; a
            // registry value without a trailing backslash would merge the folder and file name
            // into one name.
            value = "C:\\TORRINOR MSM License\\";
        }
        return value;
    }
    #endregion

    #region 写INI文件
    /// <summary>
    /// 写INI文件
    /// </summary>
    /// <param name="section"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void Writue(string section, string key, string value)
    {
        try
        {
            sPath = Get_LogPath() + "MSMConfig.ini";
            if (!File.Exists(sPath))
            {
                // Creates an empty file and disposes the stream at once, so no handle stays open
                // when the profile function writes to it.
                File.Create(sPath).Dispose();
            }
            WritePrivateProfileString(section, key, value, sPath);
        }
        catch (Exception ex)
        {
        }
    }
    #endregion

    #region  读取INI文件
    /// <summary>
    /// 读取INI文件
    /// </summary>
    /// <param name="section"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public string ReadValue(string section, string key)
    {
        System.Text.StringBuilder temp = null;
        string value = "";
        try
        {
            sPath = Get_LogPath() + "MSMConfig.ini";
            if (!File.Exists(sPath))
            {
                File.Create(sPath).Dispose();
            }
            temp = new System.Text.StringBuilder(255);
            // A missing key returns the empty default, and the 255-character buffer cuts longer
            // values short.
            GetPrivateProfileString(section, key, "", temp, 255, sPath);
            value = temp.ToString();
        }
        catch (Exception ex)
        {
            value = "";
        }
        return value;
    }
    /// <summary>
    /// 读取INI文件
    /// </summary>
    /// <param name="section"></param>
    /// <param name="key"></param>
    /// <param name="path">文件地址</param>
    /// <returns></returns>
    public string ReadValue(string section, string key,string path)
    {
        System.Text.StringBuilder temp = null;
        string value = "";
        try
        {
            temp = new System.Text.StringBuilder(255);
            // Unlike the other read, the file is not created first; a missing file gives the empty
            // default.
            GetPrivateProfileString(section, key, "", temp, 255, path);
            value = temp.ToString();
        }
        catch (Exception ex)
        {
            value = "";
        }
        return value;
    }
    #endregion 

    #region 写INI文件
    /// <summary>
    /// 写INI文件
    /// </summary>
    /// <param name="section"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <param name="path">文件地址</param>
    public void Writue(string section, string key, string value, string path)
    {
        try
        {
            WritePrivateProfileString(section, key, value, path);
        }
        catch (Exception ex)
        {
        }
    }
    #endregion
}
