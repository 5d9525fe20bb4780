/*
 * Gives the owner-drawn column header two images, one shown for true values and one for false
 * values.
 */
using System.Drawing;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 布尔列列头：真、假值分别以TrueImage、FalseImage显示
    /// </summary>
    public class EXBoolColumnHeader : EXColumnHeader
    {
        public Image TrueImage { get; set; }
        public Image FalseImage { get; set; }
    }
}
