/*
 * Supplies the record lookup for PicWordsGenerics by passing the record and document settings
 * straight to Cache.Instance.Translate.
 */
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class PicWordsExcelBase : PicWordsGenerics<TransRecord>
    {

        protected override TransRecord AsynGetRecord(TransRecord obj, DocumentConfig aDocConfig)
        {
            TransRecord aRecord;
            aRecord = Cache.Instance.Translate(obj, aDocConfig);
            return aRecord;
        }

    }
}
