/*
 * Abstract translation engine with one overload for an array of texts and one for a single string,
 * both returning through out.
 */
namespace MiteRia.MTTranslate
{
    /// <summary>
    /// 机器翻译引擎基类（语言参数为引擎自己的语言代码）
    /// </summary>
    internal abstract class MTEngineClass
    {
        public abstract void TranslateText(string srcLanguageStr, string tarLanguageStr, string[] srcTexts, out string[] Ret);

        public abstract void TranslateText(string srcLanguageStr, string tarLanguageStr, string aTxt, out string Ret);
    }
}
