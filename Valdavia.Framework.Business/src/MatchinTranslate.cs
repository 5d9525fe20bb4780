/*
 * Translates text through one of two native libraries, chosen by the TranslationEngine setting,
 * using source and target language IDs held on one eagerly created instance. The private
 * constructor sets the defaults and loads the Yahoo and Google libraries once, keeping their
 * handles. TranslateText then resolves the TranslateText export from the selected handle on every
 * call and reads the result from a by-ref object. TranslationEngineName maps the current setting
 * to a display name.
 */
using System.Windows.Forms;
using Valdavia.Framework.Utility;
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 翻译引擎列表
    /// </summary>
    public enum TranslationEngineList
    {
        /// <summary>
        /// Members take values from 0 upward in the order listed, so teNull is 0 and reordering
        /// them changes every later member's numeric value.
        /// </summary>
        teNull,
        teYahoo,
        teGoogle,
        teWorldLingo,
        teYoudao,
        Baidu,
        S_DIC,
        O_DIC,
        B_DIC,
    }
    public class MatchinTranslate
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        private MatchinTranslate()
        {
            // Defaults are engine teYoudao, source 1033 and target 2052; callers change them
            // through the properties before translating.
            _translationEngine = TranslationEngineList.teYoudao;
            _sourceLanguageId = 1033;
            _targetLanguageId = 2052;

            PubFunction.TestMsg(PubFunction.WorkPath() + YahooDllName);
            PubFunction.TestMsg(PubFunction.WorkPath() + GoogleDllName);
            // Only the Yahoo and Google libraries are loaded here; a handle of 0 marks a failed
            // load and is checked again in TranslateText.
            _hYahooDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + YahooDllName);
            _hGoogleDLL = DllLoader.LoadLibrary(PubFunction.WorkPath() + GoogleDllName);
            if (_hYahooDLL == 0) PubFunction.TestMsg("_hYahooDLL 加载失败!");
            if (_hGoogleDLL == 0) PubFunction.TestMsg("_hGoogleDLL 加载失败!");


        }


        private const string YoudaoDllName = @"TranslateEngine\Youdao.dll";
        private const string YahooDllName = @"TranslateEngine\Yahoo.dll";
        private const string GoogleDllName = @"TranslateEngine\Google.dll";
        private const string WorldLingoDllName = @"TranslateEngine\WorldLingo.dll";

        /// <summary>
        /// Initialized with the type, so the constructor and its library loads run once before the
        /// class is first used, and Instance never returns null.
        /// </summary>
        private static MatchinTranslate m_Instance = new MatchinTranslate();

        public static MatchinTranslate Instance
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~MatchinTranslate()
        {
        }

        /// <summary>
        /// Each delegate mirrors the native signature: two language IDs plus by-ref text and result
        /// objects, returning an int that TranslateText passes back to its caller.
        /// </summary>
        private delegate int TTranslateText4YouDao(
            int srcLanguageId,
            int tarLanguageId,
            ref object aTxt,
            ref object Ret);
        private TTranslateText4YouDao _TranslateText4YouDao;

        int _hYoudaoDLL = 0;

        private delegate int TTranslateText4Yahoo(
            int srcLanguageId,
            int tarLanguageId,
            ref object aTxt,
            ref object Ret);
        private TTranslateText4Yahoo _TranslateText4Yahoo;

        int _hYahooDLL = 0;



        private delegate int TTranslateText4Google(
            int srcLanguageId,
            int tarLanguageId,
            ref object aTxt,
            ref object Ret);
        private TTranslateText4Google _TranslateText4Google;

        int _hGoogleDLL = 0;

        private delegate int TTranslateText4WorldLingo(
            int srcLanguageId,
            int tarLanguageId,
            ref object aTxt,
            ref object Ret);
        private TTranslateText4WorldLingo _TranslateText4WorldLingo;

        int _hWorldLingoDLL = 0;


        private TranslationEngineList _translationEngine;
        private string _translationEngineName;
        private int _sourceLanguageId;
        private int _targetLanguageId;

        /// <summary>
        /// 取得翻译引擎名称
        /// </summary>
        public string TranslationEngineName
        {
            get
            {
                // The name is recomputed on each read and stored in _translationEngineName; every
                // engine other than Yahoo and Google gives an empty string.
                switch (_translationEngine)
                {
                    case TranslationEngineList.teYahoo:

                        _translationEngineName = "Yahoo";
                        break;
                    case TranslationEngineList.teGoogle:
                        _translationEngineName = "Google";
                        break;

                    default:
                        _translationEngineName = "";
                        break;
                }
                return _translationEngineName;
            }
        }

        /// <summary>
        /// 翻译引擎
        /// </summary>
        public TranslationEngineList TranslationEngine
        {
            get
            {

                return _translationEngine;
            }
            set
            {
                _translationEngine = value;
            }
        }
        /// <summary>
        /// 取得源语言ID
        /// </summary>
        public int SourceLanguageId
        {
            get
            {
                return _sourceLanguageId;
            }
            set
            {
                _sourceLanguageId = value;
            }
        }
        /// <summary>
        /// 取得目标语言ID
        /// </summary>
        public int TargetLanguageId
        {
            get
            {
                return _targetLanguageId;
            }
            set
            {
                _targetLanguageId = value;
            }
        }




        /// <summary>
        /// 调用翻译引擎翻译成目标语言
        /// </summary>
        /// <param name="aTxt">非译文单词或语句</param>
        /// <param name="Ret">译文单词或语句</param>
        /// <returns></returns>
        public int TranslateText(string aTxt, out string Ret)
        {
            // r stays 0 unless a native call completes, so 0 comes back for a failed load, a
            // failed lookup, an exception or an engine without a branch.
            int r = 0;
            Ret = "";

            // The text is boxed because the native signature takes an object by reference; wTran
            // starts as an empty string, so Ret is empty if nothing is written.
            object oSentence = aTxt;

            object wTran = "";
            switch (_translationEngine)
            {
                //雅虎
                case TranslationEngineList.teYahoo:
                    // When the library did not load, a message box is shown and the method returns
                    // before any native call.
                    if (_hYahooDLL == 0) //没有加载
                    {
                        Msg.ShowMsgBox("Dll加载失败!");
                        return 0;
                    }
                    // The export is looked up again on every call rather than cached once.
                    _TranslateText4Yahoo = (TTranslateText4Yahoo)DllLoader.GetAddress(_hYahooDLL, "TranslateText", typeof(TTranslateText4Yahoo));
                    if (_TranslateText4Yahoo == null)
                    {
                        Msg.ShowMsgBox("Dll函数获取失败!");
                        return 0;
                    }
                    try
                    {
                        // The native call uses the language IDs set through the properties, not
                        // arguments of this method.
                        r = _TranslateText4Yahoo(_sourceLanguageId, _targetLanguageId, ref oSentence, ref wTran);
                        PubFunction.TestMsg("雅虎翻译了");
                    }
                    catch
                    {
                        PubFunction.TestMsg("雅虎翻译出错了:");
                    }
                    break;
                case TranslationEngineList.teGoogle:
                    if (_hGoogleDLL == 0) //没有加载
                    {
                        Msg.ShowMsgBox("Dll加载失败!");
                        return 0;
                    }
                    _TranslateText4Google = (TTranslateText4Google)DllLoader.GetAddress(_hGoogleDLL, "TranslateText", typeof(TTranslateText4Google));
                    if (_TranslateText4Google == null)
                    {
                        Msg.ShowMsgBox("Dll函数获取失败!");
                        return 0;
                    }
                    try
                    {
                        r = _TranslateText4Google(_sourceLanguageId, _targetLanguageId, ref oSentence, ref wTran);
                        PubFunction.TestMsg("google翻译了");
                    }
                    catch
                    {
                        PubFunction.TestMsg("google翻译出错了:");
                    }
                    break;
                // Every other engine value returns 0 with Ret empty.
                default:
                    r = 0;
                    break;
            }
            // A null result object leaves Ret as the empty string set at the start.
            if (wTran != null) Ret = wTran.ToString();
            return r;
        }



        public int TranslateText4AllEngine(char[] aTxt, string Ret)
        {
            return 0;
        }

    }
}
