/*
 * Gives the LCID numbers of five languages as enum values, named language_REGION.
 */
namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 按空格分词的语言（LCID）
    /// </summary>
    public enum EnmLanguages
    {
        en_US = 1033,
        de_DE = 1031,
        fr_FR = 1036,
        ru_RU = 1049,
        es_ES = 3082
    }
}
