/*
 * Collects option key names as string constants; each value equals its member name, except
 * SrcTxtFile and TarTxtFile, whose values end in "Name".
 */
namespace TermAnnotationTool
{
    internal class WordOptionNames
    {
        public const string ValdaviaFlag = "ValdaviaFlag";      

        public const string SrcLanID = "SrcLanID";

        public const string TarLanID = "TarLanID";

        public const string HangYeID = "HangYeID";

        public const string HangYeName = "HangYeName";

        /// <summary>
        /// The value adds "Name" to the member name, and TarTxtFile below does the same.
        /// </summary>
        public const string SrcTxtFile = "SrcTxtFileName";

        public const string TarTxtFile = "TarTxtFileName";

        public const string XMID = "XMID";

        public const string IsTeamWork = "IsTeamWork";

        public const string BackupfilePath = "BackupfilePath";

        public const string Tempcolprojectnumber = "Tempcolprojectnumber";

        public const string TeamOnLine = "TeamOnLine";
    }
}
