/*
 * Chooses a machine translation engine and runs text through it. A single shared instance, created
 * on the first read of Instance, holds a list with a Google and a Bing engine plus one separate
 * instance of each. TranslateSentence picks from the list using a language-ID check and a stored
 * index. TranslateBy uses the separate instance the caller names, cleans the input first and trims
 * the text around each %% separator in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valdavia.Framework.Utility;
using Valdavia.Framework.Core;


namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 机器翻译引擎工厂
    /// </summary>
    public class MTEngine_Factory : LockContextBoundObject
    {
        public MTEngine_Factory()
        {
            MTEngine engin = new MTEngine_Google();
            _MTEngineList.Add(engin);

            MTEngine engin2 = new MTEngine_Bing();
            _MTEngineList.Add(engin2);

            // Field initializers run before this body, so rm and the list already exist; with two
            // engines Next(0, 2) yields 0 or 1.
            iEngineIndex = rm.Next(0, _MTEngineList.Count);
        
        }

        private static MTEngine_Factory _Instance;
        /// <summary>
        /// 工厂实例
        /// </summary>
        public static MTEngine_Factory Instance
        {
            // Created on the first read and reused after that.
            get
            {
                if (_Instance == null)
                    _Instance = new MTEngine_Factory();
                return _Instance;
            }
        }


        /// <summary>
        /// Read by GetMTEngine as a 1-based position; the constructor replaces the -1 before any
        /// use.
        /// </summary>
        int iEngineIndex = -1;


        Random rm = new Random();
        /// <summary>
        /// These two are separate objects from the engines in _MTEngineList and are used only by
        /// TranslateBy.
        /// </summary>
        MTEngine mtGoogle = new MTEngine_Google();
        MTEngine mtBing = new MTEngine_Bing();


        private List<MTEngine> _MTEngineList = new List<MTEngine>();



        /// <summary>
        /// 获取指定的引擎
        /// </summary>
        /// <param name="bRandom">是否随机获取，true:随机获取 false:由外面指定</param>
        /// <returns></returns>
        private MTEngine GetMTEngine(bool bRandom)
        {
            MTEngine mtRet = null;
            // Returns null when no engines are registered.
            if (_MTEngineList.Count == 0) return mtRet;

            // The index is treated as 1-based, clamped into 1..Count and written back. A stored 0
            // becomes 1 and selects element 0; a stored 5 with two engines becomes 2 and selects
            // element 1.
            if (iEngineIndex < 1)
            {
                iEngineIndex = 1;
            }
            else if (iEngineIndex >= _MTEngineList.Count)
            {
                iEngineIndex = _MTEngineList.Count;
            }

            mtRet = _MTEngineList[iEngineIndex - 1];
            return mtRet;
        }

        private MTEngine GetFirstMTEngine()
        {
            MTEngine mtRet = null;
            if (_MTEngineList.Count > 0) mtRet = _MTEngineList[0];
            return mtRet;
        }

        [LockAopMethodAttribute]
        public string TranslateSentence(int srcLanID, int tarLanID, string src)
        {
            string rst;

            MTEngine mtTemp = null;

            // When both language IDs are among 1033, 2052 and 1041, the engine comes from
            // GetMTEngine; any other pair uses the first registered engine.
            if ((srcLanID == 1033 || srcLanID == 2052 || srcLanID == 1041)
                && (tarLanID == 1033 || tarLanID == 2052 || tarLanID == 1041))
            {
                mtTemp = GetMTEngine(false);
            }
            else
            {
                mtTemp = GetFirstMTEngine();
            }

            // Whatever the engine writes to its out parameter is returned as-is, without the
            // cleanup TranslateBy applies.
            mtTemp.TranslateText(srcLanID, tarLanID, src, out rst);
            return rst; 
        }

        /// <summary>
        /// 使用指定协议进行云翻译
        /// </summary>
        /// <param name="mtType"></param>
        /// <param name="srcLanID"></param>
        /// <param name="tarLanID"></param>
        /// <param name="src"></param>
        /// <returns></returns>
        public string TranslateBy(int mtType, int srcLanID, int tarLanID, string src)
        {
            return TranslateBy((MachineTranslationType)mtType, srcLanID, tarLanID, src);
        }

        /// <summary>
        /// 使用指定协议进行云翻译
        /// </summary>
        /// <param name="mtType"></param>
        /// <param name="srcLanID"></param>
        /// <param name="tarLanID"></param>
        /// <param name="src"></param>
        /// <returns></returns>
        public string TranslateBy(MachineTranslationType mtType, int srcLanID, int tarLanID, string src)
        {
            PubFunction.TestEnterMethod("MTEngine_Factory.TranslateBy");
            PubFunction.TestMsg(string.Format("{0}-{1}-{2}-{3}",
                mtType.ToString(), srcLanID, tarLanID, Helper.GetClearText(src)));
            string rst = string.Empty;
            MTEngine mtSvr = null;

            // The engine receives the GetClearTextOfIncludingPictures form of src, not the raw
            // string.
            src = Helper.GetClearTextOfIncludingPictures(src);

            // Only the Google and Bing values select an engine.
            if (mtType == MachineTranslationType.Google)
            {
                mtSvr = mtGoogle;
            }
            else if (mtType == MachineTranslationType.Bing)
            {
                mtSvr = mtBing;
            }

            mtSvr.TranslateText(srcLanID, tarLanID, src, out rst);

            //替换句子前后的空格信息，保证原文内容和翻译后的句子匹配
            if (rst.Contains("%%"))
            {
                List<string> tmpList = new List<string>();
                // StringSplitOptions.None keeps empty segments, so the number of %% separators is
                // unchanged. For example, "Hello %% world " splits into "Hello " and " world ",
                // trims to "Hello" and "world" and rejoins as "Hello%%world".
                tmpList.AddRange(rst.Split(new string[] { "%%" },
                    StringSplitOptions.None));
                string[] tmpArr = tmpList.ConvertAll<string>(
                    s => s.Trim()).ToArray();
                rst = string.Join("%%", tmpArr);
            }
            PubFunction.TestMsg(string.Format("r:{0}", Helper.GetClearText(rst)));
            PubFunction.TestExitMethod("MTEngine_Factory.TranslateBy");
            return rst;
        }
    }
}
