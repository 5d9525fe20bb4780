using System.Runtime.InteropServices;
using System.Text;

namespace Valdavia.Framework.Utility
{
    public class IniFile
    {
        private string Path;
        /// <summary>
        /// The path is passed on every call, so each read and write goes to the file named at
        /// construction.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// INI文件名
        /// </summary>
        /// <param name="iniFileName"></param>
        public IniFile(string iniFileName)
        {
            Path = iniFileName;
        }
        /// <summary>
        /// 写入INI文件
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.Path);
        }

        /// <summary>
        /// 读出INI文件
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            // Values longer than the 1024-character buffer come back truncated; an encrypted
            // password (SysConfigBase) needs more than 255.
            StringBuilder temp = new StringBuilder(1024);
            // A missing file, section or key yields the default "", which cannot be told apart
            // from an empty stored value.
            int i = GetPrivateProfileString(Section, Key, "", temp, 1024, this.Path);
            return temp.ToString();
        }
    }
}
