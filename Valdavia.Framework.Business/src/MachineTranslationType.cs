namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 机器翻译引擎（SysConfig.ini [TranslationEngine] MachineTranslation 的值）
    /// </summary>
    public enum MachineTranslationType
    {
        None = -1,
        Google = 1,
        Bing = 2,
        Youdao = 3,
        Yahoo = 4
    }
}
