/*
 * Orders objects of T by one named public property, read by reflection on every comparison, and
 * negates the result for DESC so List.Sort runs descending.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// 按属性名比较对象，用于List.Sort
    /// </summary>
    public class Reverser<T> : IComparer<T>
    {
        private Type type;
        private ReverserInfo info;

        public Reverser(Type type, string name, ReverserInfo.Direction direction)
        {
            this.type = type;
            info.name = name;
            info.direction = direction;
        }

        public int Compare(T x, T y)
        {
            PropertyInfo p = type.GetProperty(info.name);
            // Values go through Comparer<object>.Default, so they must be IComparable; a name with
            // no such property leaves p null and this line throws.
            int result = Comparer<object>.Default.Compare(p.GetValue(x, null), p.GetValue(y, null));
            return info.direction == ReverserInfo.Direction.DESC ? -result : result;
        }
    }
}
