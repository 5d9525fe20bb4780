/*
 * Lets hashed collections treat two Word ranges as one when their start, end and text all match,
 * instead of comparing the wrapper objects by reference.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    //泛型集合中的自定义对象实现IEqualityComparer接口实现

    //比较运算符使用引导
    public class CharRangeComparer : IEqualityComparer<Range>
    {
        #region IEqualityComparer<Range> 成员

        public bool Equals(Range x, Range y)
        {
            if (x.Start == y.Start && x.End == y.End && x.Text == y.Text)
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(Range obj)
        {
            if (obj == null)
            {
                return 0;
            }
            int startHash = obj.Start.GetHashCode();
            int endHash = obj.End.GetHashCode();
            int textHash = obj.Text == null ? 0 : obj.Text.GetHashCode();

            // Equal ranges share all three values, so XOR gives them equal hashes; a null range
            // hashes to 0.
            return startHash ^ endHash ^ textHash;
        }

        #endregion
    }
}
