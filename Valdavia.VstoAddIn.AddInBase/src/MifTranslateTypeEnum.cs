/*
 * Defines two values, String and Para, for choosing a MIF translation kind.
 */
using System;

namespace Valdavia.VstoAddIn.AddInBase
{
    public enum MifTranslateTypeEnum
    {
        String,
        Para
    }
}
