/*
 * Picks a machine-translation engine and passes text through it, from one lazily created shared
 * instance. TranslateSentence chooses from a list that the constructor fills with Google then
 * Bing, using a clamped index or the list's first entry. TranslateBy maps an explicit
 * MachineTranslationType to one of four engine fields kept apart from that list. Both return the
 * out result of TranslateText; TranslateBy also cleans the source, trims around "%%" separators
 * and HTML-decodes the result.
 */
using System;
using System.Collections.Generic;

using Valdavia.Framework.Core;

namespace Valdavia.Framework.Business
{
    public class MTEngine_Factory : LockContextBoundObject
    {
        /// <summary>
        /// 单例模式实现
        /// </summary>
        private static MTEngine_Factory _Instance;
        /// <summary>
        /// The getter creates the instance on first read and returns that same object afterwards.
        /// </summary>
        public static MTEngine_Factory Instance
        {
            get
            {
                if (null == _Instance)
                {
                    _Instance = new MTEngine_Factory();
                }

                return _Instance;
            }
        }

        /// <summary>
        /// Field initializers run before this body, so the list and the Random already exist here;
        /// the engines added are separate objects from the mtGoogle and mtBing fields.
        /// </summary>
        public MTEngine_Factory()
        {
            MTEngine google = new MTEngine_Google();
            _MTEngineList.Add(google);

            MTEngine bing = new MTEngine_Bing();
            _MTEngineList.Add(bing);

            // Next(0, Count) yields 0 or 1 for the two engines added above, which is below the
            // 1-based range GetMTEngine expects and is clamped there.
            this.iEngineIndex = rm.Next(0, _MTEngineList.Count);
        }

        /// <summary>
        /// iEngineIndex值范围是[1,_MTEngineList.Count]
        /// 默认是[0,_MTEngineList.Count-1]
        /// 需将得到的iEngineIndex转换成[0,_MTEngineList.Count-1]的范围
        /// </summary>
        private int iEngineIndex = -1;
        private Random rm = new Random();

        /// <summary>
        /// Clamps the stored index into [1, Count], writing it back, then reads entry index-1. With
        /// two engines a stored 0 becomes 1 and a stored 1 stays 1, so both read entry 0. The
        /// bRandom argument is not read.
        /// </summary>
        private MTEngine GetMTEngine(bool bRandom)
        {
            MTEngine item = null;
            // An empty list gives null, which callers pass straight to TranslateText.
            if (_MTEngineList.Count == 0) return item;

            // 1<=this.iEngineIndex<=_MTEngineList.Count
            if (iEngineIndex < 1) this.iEngineIndex = 1;
            else if (iEngineIndex >= _MTEngineList.Count) this.iEngineIndex = _MTEngineList.Count;
            // 0<=this.iEngineIndex<_MTEngineList.Count
            item = _MTEngineList[iEngineIndex-1];

            return item;
        }

        /// <summary>
        /// TranslateBy uses only these four fixed engines, never the list.
        /// </summary>
        private MTEngine mtGoogle = new MTEngine_Google();
        private MTEngine mtBing = new MTEngine_Bing();
        private MTEngine mtYahoo = new MTEngine_Yahoo();
        private MTEngine mtYoudao = new MTEngine_Youdao();

        private List<MTEngine> _MTEngineList = new List<MTEngine>();

        private MTEngine GetFirstMTEngine()
        {
            MTEngine item = null;
            if (_MTEngineList.Count > 0)
            {
                item = _MTEngineList[0];
            }

            return item;
        }

        /// <summary>
        /// Shared by TranslateBy to strip whitespace from each "%%"-separated piece.
        /// </summary>
        private static Converter<string, string> trimConverter = delegate(string s)
        {
            return s.Trim();
        };

        [LockAopMethod]
        public string TranslateSentence(int srcLanID, int tarLanID, string src)
        {
            string rst;
            MTEngine mtEngine = null;

            // The list index is used only when both IDs are English (0x0409), Chinese-China
            // (0x0804) or Japanese (0x0411); any other pair gets the list's first engine.
            switch (srcLanID)
            {
                case 0x0409/*LANGID.英语*/:
                case 0x0804/*LANGID.中文-中国*/:
                case 0x0411/*LANGID.日语*/:
                    {
                        switch (tarLanID)
                        {
                            case 0x0409/*LANGID.英语*/:
                            case 0x0804/*LANGID.中文-中国*/:
                            case 0x0411/*LANGID.日语*/:
                                {
                                    mtEngine = GetMTEngine(false);
                                    break;
                                }
                            default:
                                {
                                    mtEngine = GetFirstMTEngine();
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        mtEngine = GetFirstMTEngine();
                        break;
                    }
            }

            mtEngine.TranslateText(
                srcLanID,
                tarLanID,
                src,
                out rst);

            return rst;
        }

        /// <summary>
        /// Casts the raw number to the enum without checking that it names a defined value.
        /// </summary>
        public string TranslateBy(int mtType, int srcLanID, int tarLanID, string src)
        {
            return this.TranslateBy((MachineTranslationType)(mtType), srcLanID, tarLanID, src);
        }

        public string TranslateBy(MachineTranslationType mtType, int srcLanID, int tarLanID, string src)
        {
            // The log line prints the source before it is replaced by the cleaned text below.
            PubFunction.TestEnterMethod("MTEngine_Factory.TranslateBy");
            PubFunction.TestMsg(string.Format("{0}-{1}-{2}-{3}",
                mtType.ToString(),
                srcLanID,
                tarLanID,
                BusinessHelper.GetClearText(src)));

            string rst = string.Empty;
            MTEngine mtEngine = null;

            // None returns an empty string without calling any engine.
            if (mtType == MachineTranslationType.None)
            {
                return rst;
            }

            // The engine receives this cleaned text rather than the caller's original string.
            src = BusinessHelper.GetClearTextOfIncludingPictures(src);

            if (mtType == MachineTranslationType.Google)
            {
                mtEngine = this.mtGoogle;
            }
            else if (mtType == MachineTranslationType.Bing)
            {
                mtEngine = this.mtBing;
            }
            else if (mtType == MachineTranslationType.Yahoo)
            {
                mtEngine = this.mtYahoo;
            }
            else if (mtType == MachineTranslationType.Youdao)
            {
                mtEngine = this.mtYoudao;
            }

            mtEngine.TranslateText(
                srcLanID,
                tarLanID,
                src,
                out rst);

            // Removes whitespace around each separator, for example "a %% b " becomes "a%%b";
            // empty pieces are kept, so the separator count does not change.
            if (rst.Contains("%%"))
            {
                /*实际是对词典派的数据处理，因为数据直接翻译存储造成后台回显数据不正确而产生的一个BUG*/
                List<string> list = new List<string>();
                list.AddRange(rst.Split(new string[] { "%%" }, StringSplitOptions.None));
                string[] arr = list.ConvertAll<string>(trimConverter).ToArray();
                rst = string.Join("%%", arr);
            }

            PubFunction.TestMsg(string.Format("r:{0}", BusinessHelper.GetClearText(rst)));
            PubFunction.TestExitMethod("MTEngine_Factory.TranslateBy");

            // The trimmed result is HTML-decoded last, so entities such as "&amp;" come back as
            // plain characters.
            return Valdavia.Framework.Utility.HttpWeb.HtmlDecode(rst);
        }
    }
}
