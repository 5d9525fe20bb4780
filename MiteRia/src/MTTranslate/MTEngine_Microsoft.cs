/*
 * Sends a batch of source texts to the SOAP translator service in one TranslateArray call and
 * copies the translations back by position into an output array of the same length. An exception
 * or an empty response puts the failure text from MultiLanSwitchMana.GetALanguageText in the first
 * slot instead. The single-text overload makes no call.
 */
using Valdavia.Framework.Business;
using MiteRia.MTTranslate;

namespace MiteRia.MTTranslate
{
	internal class MTEngine_Microsoft:MTEngineClass
	{
        public override void TranslateText(string srcLanguageStr, string tarLanguageStr, string[] srcTexts, out string[] Ret)
        {
            int numWanted = srcTexts.Length;
            // Entries the response doesn't cover stay null.
            Ret = new string[numWanted];
            MiteRia.TranslatorService.SoapService microsoftTrans = null;
            try
            {
                microsoftTrans = new MiteRia.TranslatorService.SoapService ();
                MiteRia.TranslatorService.TranslateOptions options = new MiteRia.TranslatorService.TranslateOptions ();
                MiteRia.TranslatorService.TranslateArrayResponse[] trans = microsoftTrans.TranslateArray ("YOUR_APP_ID", srcTexts, srcLanguageStr, tarLanguageStr, options);

                int j = 0;
                if (trans.Length > 0)
                {
                    foreach (MiteRia.TranslatorService.TranslateArrayResponse tAR in trans)
                    {
                        // Responses map to inputs by order, and this bound keeps extra responses
                        // from running past the end of Ret.
                        if (j >= numWanted)
                            break;
                        Ret[j] = tAR.TranslatedText;
                        ++j;
                    }
                }
                else
                {
                    Ret[0] = MultiLanSwitchMana.GetALanguageText("译文获取失败，请稍后重试！");
                }
            }
            catch
            {
                Ret[0] = MultiLanSwitchMana.GetALanguageText("译文获取失败，请稍后重试！");
            }
            finally
            {
                // This is null when the proxy constructor threw, so only a proxy that was created
                // gets disposed.
                if (microsoftTrans != null)
                    microsoftTrans.Dispose ();
            }
        }

		/// <summary>
		/// Always yields an empty string.
		/// </summary>
		public override void TranslateText(string srcLanguageStr,string tarLanguageStr,string aTxt,out string Ret)
		{
            Ret = "";
		}
	}
}
