/*
 * Describes one kind of difference between a matched sentence and the source (less, different or
 * more), with the start and length of each place it occurs.
 */
using System.Collections.Generic;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 匹配句与原文的差异类型
    /// </summary>
    public enum MatchCompareResult
    {
        Less,
        Different,
        More
    }

    /// <summary>
    /// 一类差异及其在句中的位置
    /// </summary>
    public class MatchCompareDiff
    {
        public class Pos
        {
            public int Start;
            public int Length;
        }

        public MatchCompareResult MatchCompareResult;
        public List<Pos> ListPos = new List<Pos>();
    }
}
