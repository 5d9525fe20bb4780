/*
 * Converts two settings enums to and from their member names. Parsing ignores case and maps a null
 * or empty string to a default member, so a setting that is absent falls back to the default
 * instead of throwing.
 */
using System;

namespace Valdavia.LowerErrorCheckTool.BLL
{
    public class MultiLanEnums
    {
        //枚举是否需要支持多语言
        public static string ToString(MultiLanSupportEnum mlsEnum)
        {
            // Enum.GetName returns null for a value that is not a defined member of the enum.
            return Enum.GetName(typeof(MultiLanSupportEnum), mlsEnum);
        }

        public static MultiLanSupportEnum ToMultiLanSupportEnum(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return MultiLanSupportEnum.NEED_MULTILAN_SUPPORT;
            }
            else
            {
                // Enum.Parse throws ArgumentException for text that is not a member name, such as
                // "yes". It also accepts numeric strings such as "3".
                return (MultiLanSupportEnum)Enum.Parse(typeof(MultiLanSupportEnum), str, true);
            }
        }

        //枚举是否自动调整字体的大小
        public static string ToString(AutomaticalAdjustEnum aaEnum)
        {
            return Enum.GetName(typeof(AutomaticalAdjustEnum), aaEnum);
        }

        public static AutomaticalAdjustEnum ToAutomaticalAdjustEnum(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return AutomaticalAdjustEnum.RECEIVE_AUTOMATICAL_ADJUST_INFLUENCE;
            }
            else
            {
                return (AutomaticalAdjustEnum)Enum.Parse(typeof(AutomaticalAdjustEnum), str, true);
            }
        }
    }
}
