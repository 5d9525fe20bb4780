/*
 * Holds a MifReader and a list of MifTranslateItem. It has no behaviour of its own.
 */
using System;
using System.Collections.Generic;

namespace Valdavia.VstoAddIn.AddInBase
{
    [Serializable]
    /// <summary>
    /// 序列化器
    /// </summary>
    public class MifSerializer
    {   
        public MifReader MifTextReader { get; set; }

        public List<MifTranslateItem> CurrentStringMifItemList { get; set; }

        
    }
}
