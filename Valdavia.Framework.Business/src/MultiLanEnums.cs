/*
 * Converts between the two enums and the strings kept in a control's AccessibleName and
 * AccessibleDescription. A null or empty string means translation or auto-sizing is wanted. Any
 * other string is parsed by name, ignoring case, and a value that matches no name makes Enum.Parse
 * throw ArgumentException. Callers get that exception from Refresh or AutoSizeControl.
 */
using System;

namespace Valdavia.Framework.Business
{
    public class MultiLanEnums
    {
        public static string ToString(MultiLanSupportEnum mlsEnum)
        {
            return Enum.GetName(typeof(MultiLanSupportEnum), mlsEnum);
        }

        public static MultiLanSupportEnum ToMultiLanSupportEnum(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return MultiLanSupportEnum.NEED_MULTILAN_SUPPORT;
            }
            return (MultiLanSupportEnum)Enum.Parse(typeof(MultiLanSupportEnum), str, true);
        }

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
            return (AutomaticalAdjustEnum)Enum.Parse(typeof(AutomaticalAdjustEnum), str, true);
        }
    }
}
