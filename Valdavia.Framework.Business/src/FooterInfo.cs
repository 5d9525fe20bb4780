/*
 * Plain holder for a word text with its Index and Offset integers.
 */
using System;

namespace Valdavia.Framework.Business
{
    public class FooterInfo
    {
        public string WordText { get; set; }

        public int Index { get; set; }

        public int Offset { get; set; }
    }
}
