using System.Security;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// XML辅助方法
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// 转义XML特殊字符（&amp; &lt; &gt; &quot; &apos;）
        /// </summary>
        public static string GetXmlTransferString(string text)
        {
            return SecurityElement.Escape(text);
        }
    }
}
