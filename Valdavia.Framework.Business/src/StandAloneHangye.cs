/*
 * Industry list response: a success flag, the specialties, and an integer version number.
 */
using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// StandAlone行业列表应答
    /// </summary>
    public class StandAloneHangye
    {
        public bool Result { get; set; }
        public List<Specialty> Specialtys { get; set; }
        public int Version { get; set; }
    }
}
