using System.Windows.Forms;

namespace Valdavia.VstoAddIn.AddInBase
{
    /// <summary>
    /// 侧边栏中的一个栏目：按当前句子生成HTML内容，写入页面中Id为HtmlMarkId的元素
    /// </summary>
    public abstract class HtmlMarkBase
    {
        /// <summary>
        /// 当前配置
        /// </summary>
        public object CurrentConfig { get; set; }

        /// <summary>
        /// 当前句子
        /// </summary>
        public string Sentence { get; set; }

        /// <summary>
        /// 生成的内容
        /// </summary>
        public string Html { get; protected set; }

        /// <summary>
        /// 内容元素的Id
        /// </summary>
        public abstract string HtmlMarkId { get; }

        /// <summary>
        /// 生成内容
        /// </summary>
        public void InitHtml()
        {
            Html = GetContentHtml();
        }

        /// <summary>
        /// 生成内容并写入页面（句子已变时不写）
        /// </summary>
        public virtual void SetHtml(HtmlMarkBase mark, HtmlDocument htmlDoc, string CurrentSentence)
        {
            mark.InitHtml();
            HtmlElement ele = htmlDoc.GetElementById(mark.HtmlMarkId);
            if (ele != null && mark.Sentence == CurrentSentence)
            {
                ele.InnerHtml = mark.Html;
            }
        }

        /// <summary>
        /// 以html的方式获取内容
        /// </summary>
        protected abstract string GetContentHtml();

        /// <summary>
        /// 获取标签格式（栏目标题与内容元素）
        /// </summary>
        public abstract string GetHtmlTag();
    }
}
