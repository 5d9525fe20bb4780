/*
 * Makes a timestamped copy of a workbook file next to the original and logs the new path. Book.xls
 * becomes Book_ followed by the 14-digit local time, then .xls.
 */
using System;
using System.IO;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 稿件文件操作
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 翻译前备份原稿：复制为同目录下的 名称_yyyyMMddHHmmss.扩展名；未保存过的工作簿没有文件，不备份
        /// </summary>
        public static void BackUpFile(string fullName)
        {
            if (!File.Exists(fullName)) return;
            string bak = Path.Combine(Path.GetDirectoryName(fullName),
                Path.GetFileNameWithoutExtension(fullName) + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + Path.GetExtension(fullName));
            // Overwrite is true, so a second backup in the same second replaces the first instead
            // of throwing.
            File.Copy(fullName, bak, true);
            PubFunction.TestMsg("备份原稿：", bak);
        }
    }
}
