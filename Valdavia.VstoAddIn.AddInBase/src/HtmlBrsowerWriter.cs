/*
 * Builds the sidebar page from a list of section marks and acts as the page's window.external. The
 * page carries its own style and three script functions; two forward to AddMark and CopyText here,
 * so those public method names and their string parameters must stay in step with the script.
 * AddMark raises MarkSave, CopyText puts text on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 侧边栏页面：写出各栏目的HTML，并作为页面脚本的window.external接收"添加"和"复制"
    /// </summary>
    [ComVisible(true)]
    public class HtmlBrsowerWriter
    {
        /// <summary>
        /// 页面中"添加"的类型：AddMark('0',…)为术语，AddMark('1',…)为语料
        /// </summary>
        public enum MarkSaveType
        {
            Term = 0,
            Corpora = 1,
            /// <summary>
            /// SaveAsTerm and SaveAsCorpora are aliases with the same values as Term and Corpora,
            /// so either name compares equal.
            /// </summary>
            SaveAsTerm = Term,
            SaveAsCorpora = Corpora
        }

        public delegate void MarkSaveHandler(MarkSaveType markSaveType, string src, string tar);

        /// <summary>
        /// 页面上点击了"添加"
        /// </summary>
        public event MarkSaveHandler MarkSave;

        /// <summary>
        /// openShutManager toggles the element with id box between display none and block; the
        /// other two functions only forward to window.external.
        /// </summary>
        private const string Script = @"<script type='text/javascript'>
function openShutManager(nav, box, img) { var b = document.getElementById(box); b.style.display = b.style.display == 'none' ? 'block' : 'none'; }
function copyToClipboard(el) { window.external.CopyText(el.innerText); }
function AddMark(type, src, tar) { window.external.AddMark(type, src, tar); }
</script>";

        private const string Style = @"<style type='text/css'>
body { margin: 0; font: 12px Arial; } ul { margin: 0; padding: 0; list-style: none; }
.navHeader { background: #dde8f5; padding: 3px; cursor: pointer; font-weight: bold; } .navBox { padding: 2px; }
.PL5 { padding-left: 5px; } .PL17 { padding-left: 17px; } .targetBlue { color: #0000ff; cursor: pointer; }
.targetGray { color: #808080; } .lineBg { background: #f0f0f0; } .highlight { color: #ff0000; }
</style>";

        /// <summary>
        /// 写出页面：各栏目的标签依次排列，标题占位符换成当前界面语言的栏目名
        /// </summary>
        public string Write(IEnumerable<HtmlMarkBase> marks, ILanguage language)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head><meta http-equiv='Content-Type' content='text/html; charset=utf-8' />");
            sb.Append(Style).Append(Script).Append("</head><body>");
            foreach (HtmlMarkBase mark in marks)
            {
                // Each section's tag may carry @term, @translate and @sentence, replaced with
                // headings in the interface language; the same tokens anywhere else in the tag are
                // replaced too.
                sb.Append(mark.GetHtmlTag()
                    .Replace("@term", language.GetALanguageText("术语"))
                    .Replace("@translate", language.GetALanguageText("释义"))
                    .Replace("@sentence", language.GetALanguageText("例句")));
            }
            sb.Append("</body></html>");
            return sb.ToString();
        }

        /// <summary>
        /// 页面脚本：添加术语或语料（原文、译文为URL编码）
        /// </summary>
        public void AddMark(string type, string src, string tar)
        {
            if (MarkSave != null)
            {
                // type arrives as text such as '0' or '1'; int.Parse throws on non-numeric text,
                // and any other number still casts to the enum without error. src and tar are
                // URL-decoded, so the page must encode them.
                MarkSave((MarkSaveType)int.Parse(type), WebUtility.UrlDecode(src), WebUtility.UrlDecode(tar));
            }
        }

        /// <summary>
        /// 页面脚本：复制译文
        /// </summary>
        public void CopyText(string text)
        {
            // Clipboard.SetText throws on null or empty text, so such calls are ignored.
            if (!String.IsNullOrEmpty(text))
            {
                Clipboard.SetText(text);
            }
        }
    }
}
