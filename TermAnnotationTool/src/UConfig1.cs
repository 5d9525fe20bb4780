/*
 * Static fields hold settings shared by all callers; initConfig writes the language, mode, display
 * and hint defaults, while IsAutoSelect, IsUseFlatWindow and s_TcatAction keep their initializers.
 */
using Valdavia.Framework;
using Valdavia.Framework.Business;

namespace TermAnnotationTool
{
    internal class UConfig1
    {
        /// <summary>
        /// Made once with the type; initConfig sets flags on this same instance, so calling it
        /// again resets them.
        /// </summary>
        public static TSetHintInfo s_SetHintInfo = new TSetHintInfo();
        public static bool IsAutoSelect = true;
        public static bool IsUseFlatWindow = false;
        /// <summary>
        /// Both language IDs read as 0 until initConfig runs.
        /// </summary>
        public static int s_LanguageId_Src;
        public static int s_LanguageId_Tar;
        public static TranModal s_TranModal;
        public static ShowTarType s_ShowTarType;
        public static bool s_TcatAction = false;
        public static bool s_stopAutoTranslate;

        public static void initConfig()
        {
            s_LanguageId_Src = 1033;
            s_LanguageId_Tar = 2052;

            s_TranModal = TranModal.SentTran;
            s_ShowTarType = ShowTarType.OnlyTcatTran;
            s_stopAutoTranslate = false;
            s_SetHintInfo.ShowTCATSent = true;
            s_SetHintInfo.ShowTermInfo = true;
            s_SetHintInfo.ShowCheckError = true;
            s_SetHintInfo.ShowMachineTran = false;

        }
    }
}
