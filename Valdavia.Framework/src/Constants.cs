/*
 * Two enumerations of integer codes: ProgramType numbers its members consecutively from -1 through
 * 27, and RandomType holds None and Day.
 */
namespace Valdavia.Framework
{
    public enum ProgramType
    {
        /// <summary>
        /// None takes -1 so that 0 belongs to LoginICat, which means a default-initialized
        /// ProgramType equals LoginICat, not None.
        /// </summary>
        None = -1,
        LoginICat = 0,
        StartICat = 1,
        Translate = 2,
        AutoTranslate = 3,
        CheckError = 4,
        CheckLost = 5,
        ExportTranslation = 6,
        UserDataManager = 7,
        DeleteSrc = 8,
        BatchReplace = 9,
        AddTerm = 10,
        TermManager = 11,
        DeleteTerm = 12,
        AddInManagerTool = 13,
        OpenHuoyun = 14,
        OpenWriter = 15,
        SetLanguage = 16,
        Logout = 17,
        Register = 18,
        Install = 19,
        InstallSuccess = 20,
        InstallFailure = 21,
        AddInLauncherStart = 22,
        AddInLauncherStartSuccess = 23,
        AddInLauncherStartFailure = 24,
        Uninstall = 25,
        Update = 26,
        Download = 27,
    }

    public enum RandomType
    {
        /// <summary>
        /// Here None is 0, so a default RandomType is None.
        /// </summary>
        None = 0,
        Day = 1
    }
}
