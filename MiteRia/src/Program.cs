/*
 * Entry point of the preview window: it sets up WinForms rendering and runs FrmMain with the
 * command-line arguments passed straight through.
 */
using System;
using System.Windows.Forms;

namespace MiteRia
{
    static class Program
    {
        /// <summary>
        /// 参数：原文语言ID 译文语言ID 备份文件 界面语言ID 工作目录（由插件的“预览机器译文”传入）
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain(args));
        }
    }
}
