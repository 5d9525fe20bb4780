/*
 * Separates HTML markup from translatable text, sends the text through
 * Cache.Instance.GetTranslation, writes translations back into the markup by position, and turns
 * markup in a RichTextBox into colored, protected ranges. SplitByHtmlMark yields FilteredSource
 * runs that hold each text piece with its index and length in the original string. TransHtmlSource
 * or BatchTransHtmlSource produce translated runs that keep those positions. RestoreTranslation
 * then rescans the source with the same text pattern and swaps in each run whose position matches.
 * Stripping and detection apply the regex lists in a fixed order, with block elements first. The
 * class is used through the lazily created Instance, and the restore methods keep per-call state
 * in instance fields that their match evaluators read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.AddInBase;
using Valdavia.VstoAddIn.Vsto;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    public class HtmlTransBLL
    {
        //创建实例
        private static HtmlTransBLL _instance;

        /// <summary>
        /// The getter creates the instance on first read when none is set. The setter can replace
        /// it, and assigning null makes the next read create a fresh one.
        /// </summary>
        public static HtmlTransBLL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HtmlTransBLL();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        #region 提取Html标记和内容分离开
        /// <summary>
        /// 有效的Html Tag列表
        /// </summary>
        private string[] _htmlTags = new string[]{ 
            "html","head","meta","title","body","form","input",
            "div","p","table","tr","td","img","span","font","b","i","strong",
            "select","option","ul","li","ol","dl","dt","dd","a",
            "h1","h2","h3","h4","h5","h6","br","link","style","script","noscript","iframe"
        };

        /// <summary>
        /// 用于标记(非捕获组)和正文(捕获组)的表达式
        /// </summary>
        private string[] _patternGroupForMarkAndContent = { 
            @"<!--.*?-->",
            @"<!doctype\s*html.*?>",
            @"<[\s]*?style[^>]*?>.*?<[\s]*?\/[\s]*?style[\s]*?>|<\s*link[^>]*?/\s*?>",
            @"<[\s]*?script[^>]*?>[\s\S]*?<[\s]*?\/[\s]*?script[\s]*?>|<[\s]*?script[^>]*?/[\s]*?>",
            @"<[\s]*?noscript[^>]*?>[\s\S]*?<[\s]*?\/[\s]*?noscript[\s]*?>|<[\s]*?noscript[^>]*?/[\s]*?>",
            @"<[\s]*?iframe[^>]*?>[\s\S]*?<[\s]*?\/[\s]*?iframe[\s]*?>|<[\s]*?iframe[^>]*?/[\s]*?>"
        };

        /// <summary>
        ///  用于标记(非捕获组)的表达式
        /// </summary>
        private string[] _patternGroupForMarkOnly = { @"</?[a-z][a-z0-9]*[^<>]*>" };

        /// <summary>
        /// The methods here apply this pattern with IgnorePatternWhitespace, so the line break and
        /// indentation inside the alternation are ignored and tr and the names after it stay in the
        /// list. A tag matches only with no attributes or with attribute text containing '=': for
        /// example, &lt;div&gt; and &lt;td width=3&gt; match, but &lt;input disabled&gt; does not.
        /// </summary>
        private string[] _patternGroupForHtmlMarkOnly = {
            @"<\s*/?\s*(html|head|meta|title|link|a|style|script|noscript|iframe|body|form|input|div|p|table|
            tr|td|img|span|font|b|i|strong|select|option|ul|li|ol|dl|dt|dd|br|h1|h2|h3|h4|h5|h6)\s*([^<>]*=[^<>]*)?\s*/?\s*>"
        };

        /// <summary>
        /// Html Tag中除了标记(非捕获组)以外，用正文(捕获组)为匹配内容的表达式
        /// </summary>
        private string[] _patternGroupExceptMark = { @"([^<>]*)(?=</?[a-z][a-z0-9]*[^<>]*>)|(?<=</?[a-z][a-z0-9]*[^<>]*>)([^<>]*)" };

        /// <summary>
        /// 匹配Html代码中的Html Tag和正文的表达式。
        /// 第一部分（分组1）为几种html tag；
        /// 第二部分（分组2）为正文。
        /// </summary>
        private string _patternHtmltagsAndContentSeparation = @"
		(<!doctype\s*html.*?>|
		<!--.*?-->|
		<[\s]*?style[^>]*?>.*?<[\s]*?/[\s]*?style[\s]*?>|
		<[\s]*?script[^>]*?>[\s\S]*?<[\s]*?/[\s]*?script[\s]*?>|
		<[\s]*?noscript[^>]*?>[\s\S]*?<[\s]*?/[\s]*?noscript[\s]*?>|
		</?[a-z][a-z0-9]*[^<>]*>)|
		(([^<>]*)(?=</?[a-z][a-z0-9]*[^<>]*>)|(?<=</?[a-z][a-z0-9]*[^<>]*>)([^<>]*))";

        /// <summary>
        /// 识别Html标记的正则集合
        /// </summary>
        private List<string> _identifyHtmlPatterns = new List<string>();

        /// <summary>
        /// 识别Html标记的正则集合
        /// </summary>
        public List<string> IdentifyHtmlPatterns
        {
            // Refills the list whenever it is empty, placing the block patterns before the
            // single-tag pattern. GetClearSource depends on that order: removing <script> tags
            // first would leave the script body behind as plain text. Assigning an empty list
            // through the setter gets it refilled on the next read.
            get
            {
                if (_identifyHtmlPatterns == null || _identifyHtmlPatterns.Count == 0)
                {
                    _identifyHtmlPatterns.AddRange(_patternGroupForMarkAndContent);
                    _identifyHtmlPatterns.AddRange(_patternGroupForHtmlMarkOnly);
                }
                return _identifyHtmlPatterns;
            }
            set { _identifyHtmlPatterns = value; }
        }

        /// <summary>
        /// 有效的Html Tag集合，让外部使用，写成一个属性而非公共变量，防止编程错误修改其中的值
        /// </summary>
        private List<string> _listHtmlTags = new List<string>();
        public List<string> HtmlTagsList
        {
            // Returns the same list instance on every read, filled from _htmlTags when it is
            // empty. CapText looks tag names up in this list, so entries a caller adds or removes
            // change which tags GetSourceClearHtmlMarkOnly strips.
            get
            {
                if (_listHtmlTags == null || _listHtmlTags.Count == 0)
                {
                    _listHtmlTags.AddRange(_htmlTags);
                }
                return _listHtmlTags;
            }
        }

        /// <summary>
        /// 拆分Html标记和正文
        /// </summary>
        /// <param name="source">Html源文本</param>
        /// <returns></returns>
        public List<FilteredSource> SplitByHtmlMark(string source)
        {
            List<FilteredSource> listFilteredSource = new List<FilteredSource>();

            // The separation pattern is applied with IgnorePatternWhitespace, so its tabs and line
            // breaks are ignored, and with Singleline, so comments and style blocks can span
            // lines. At each position, group 1 tries markup first. Text becomes group 2 only when
            // a tag follows or precedes it, so a string with no tags at all yields an empty list.
            string strSource = source;
            //匹配标记或内容
            for (Match m = Regex.Match(strSource, _patternHtmltagsAndContentSeparation, RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase); m.Success; m = m.NextMatch())
            {
                //匹配源字串的索引
                int index = m.Index;

                //匹配源字串的长度
                int length = m.Length;

                //分组1为标记，分组2为正文
                Group g = m.Groups[2];

                // Empty or whitespace-only runs, such as the gaps between adjacent tags, are
                // dropped. Example: for "<p>Hello</p>" the only entry kept is ("Hello", 3, 5),
                // whose index and length point into the untouched source.
                if (!string.IsNullOrEmpty(g.Value.Trim()))
                {
                    listFilteredSource.Add(new FilteredSource(g.Value, g.Index, g.Length));
                }
            }
            return listFilteredSource;
        }

        /// <summary>
        /// 拆分Html文件，把Html标记与正文区段分离出来
        /// </summary>
        /// <param name="srcFile"></param>
        /// <returns></returns>
        public List<FilteredSource> SplitByHtmlMarkFromFile(string srcFile)
        {
            //读取文件里所有文本
            string strHtmlSource = System.IO.File.ReadAllText(srcFile, System.Text.Encoding.Default);

            //拆分标记和正文
            return SplitByHtmlMark(strHtmlSource);
        }

        #region 清除Html字符子串
        /// <summary>
        /// 获取文件清除Html标记后的内容
        /// </summary>
        /// <param name="srcFile"></param>
        /// <returns></returns>
        public string GetClearFile(string srcFile)
        {
            // Unless the file starts with a byte order mark, the text is decoded with
            // Encoding.Default.
            string strHtmlSource = System.IO.File.ReadAllText(srcFile, System.Text.Encoding.Default);
            return GetClearSource(strHtmlSource);
        }

        /// <summary>
        /// 获取文本清除Html标记后的内容
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public string GetClearSource(string source)
        {
            string strSource = source;

            // Each pattern runs on the output of the previous one, so style, script and similar
            // blocks are removed with their contents before the single-tag pattern runs. Tags
            // whose names are not in that pattern remain in the result.
            foreach (string pattern in IdentifyHtmlPatterns)
            {
                strSource = Regex.Replace(strSource, pattern, "", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
            }
            return strSource;
        }
        #endregion 清除Html字符子串

        /// <summary>
        /// 判断是否为Html文本
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool IsHtmlTxt(string source)
        {
            bool res = false;
            // Stops at the first pattern that matches. A null source makes Regex.IsMatch throw
            // ArgumentNullException, which derives from ArgumentException, so it is reported
            // through PubFunction.TestMsg and false is returned.
            try
            {
                foreach (string pattern in IdentifyHtmlPatterns)
                {
                    res = Regex.IsMatch(source, pattern, RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
                    if (res) { break; }
                }
            }
            catch (ArgumentException ex)
            {
                // Syntax error in the regular expression
                PubFunction.TestMsg(ex);
            }
            return res;
        }
        #endregion

        #region 文本处理（去除和还原）
        #region 不翻译标记，只处理标记内的正文
        /// <summary>
        /// Evaluator for GetSourceClearHtmlMarkOnly, where group 1 is the tag name. The name is
        /// lower-cased before lookup, so &lt;DIV&gt; and &lt;div&gt; are treated alike. A listed
        /// tag such as &lt;div class=x&gt; becomes an empty string, while an unlisted one such as
        /// &lt;custom&gt; is returned unchanged.
        /// </summary>
        private string CapText(Match m)
        {
            Group g = m.Groups[1];

            string tag = g.Value.ToLower();
            if (HtmlTagsList.Contains(tag))
            {
                return string.Empty;
            }
            return m.ToString();
        }

        /// <summary>
        /// 只过滤掉Html标记，保留标记内的正文
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public string GetSourceClearHtmlMarkOnly(string source)
        {
            string strSource = source;

            // Comment, doctype, style, link, script, noscript and iframe blocks are removed with
            // their contents first, so their inner text never reaches the tag pass. The tag pass
            // needs no Singleline because [^<>] already matches line breaks, so tags spread over
            // several lines are still handled.
            foreach (string pattern in _patternGroupForMarkAndContent)
            {
                strSource = Regex.Replace(strSource, pattern, "", RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
            }

            //用一个特定方法来处理Html标记
            strSource = Regex.Replace(strSource, @"</?([a-z][a-z0-9]*)[^<>]*>", new MatchEvaluator(CapText), RegexOptions.IgnoreCase);
            return strSource;
        }

        /// <summary>
        /// Parses one entry of the form text(start,length). For example, "Hello(3,5)" splits into
        /// Hello, 3 and 5. Any other piece count, such as text that itself contains a comma, or an
        /// entry without parentheses, yields a FilteredSource from the parameterless constructor.
        /// Non-numeric positions make int.Parse throw FormatException.
        /// </summary>
        private FilteredSource StringToFilteredSource(string s)
        {
            FilteredSource fs = new FilteredSource();
            if (s.Contains("(") || s.Contains(")"))
            {
                string[] strTemp = s.Split(new char[] { '(', ',', ')' }, StringSplitOptions.RemoveEmptyEntries);
                if (strTemp != null && strTemp.Length == 3)
                {
                    fs.FilteredText = strTemp[0];
                    fs.StartIdx = int.Parse(strTemp[1]);
                    fs.Length = int.Parse(strTemp[2]);
                }
            }
            return fs;
        }

        /// <summary>
        /// Looks up the whole string as one source in the translation cache and reads the target as
        /// text(start,length) entries separated by ';', converting each with
        /// StringToFilteredSource. An empty target gives an empty list, and any exception,
        /// including FormatException from parsing, reaches the caller.
        /// </summary>
        public List<FilteredSource> BatchTransHtmlSource(string strTransRecord, DocumentConfig documentConfig)
        {
            List<FilteredSource> listFilteredSource = new List<FilteredSource>();
            List<string> listFilteredSourceStr = new List<string>();

            try
            {
                TransRecord tr = new TransRecord();
                tr.Source = strTransRecord;
                TransRecord tRecord = new TransRecord();

                tRecord = Cache.Instance.GetTranslation(documentConfig, tr);
                PubFunction.TestMsg(string.Format("{0} 译文：{1}", tRecord.Source, tRecord.Target));
                if (!string.IsNullOrEmpty(tRecord.Target))
                {
                    // RemoveEmptyEntries drops the empty piece after a trailing ';'. A ';' inside
                    // translated text also splits that entry.
                    string[] temp = tRecord.Target.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    listFilteredSourceStr.AddRange(temp);

                    listFilteredSource = listFilteredSourceStr.ConvertAll<FilteredSource>(StringToFilteredSource);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return listFilteredSource;
        }

        /// <summary>
        /// Translates each run of transRecord.HtmlCleanSource separately and returns one entry per
        /// input, in the same order. Each entry keeps the input's StartIdx and Length so that
        /// RestoreTranslation can locate it in the source. When the target is empty or the lookup
        /// throws, the original text is kept.
        /// </summary>
        public List<FilteredSource> TransHtmlSource(TransRecord transRecord, DocumentConfig documentConfig)
        {
            List<FilteredSource> listFilteredSource = new List<FilteredSource>();
            listFilteredSource = transRecord.HtmlCleanSource;

            List<FilteredSource> cleanTranslateSentence = new List<FilteredSource>();
            TransRecord sRecord = new TransRecord();
            TransRecord tRecord = new TransRecord();
            if (listFilteredSource.Count > 0)
            {
                listFilteredSource.ForEach(filteredSent =>
                {
                    try
                    {
                        // sRecord is reused for every run, and only its Source changes. In the
                        // catch branch, tRecord still holds the previous run's result (or the
                        // initial empty record), so MatchRate and CorporaAccessType come from
                        // that.
                        sRecord.Source = filteredSent.FilteredText;
                        tRecord = Cache.Instance.GetTranslation(documentConfig, sRecord);
                        if (!string.IsNullOrEmpty(tRecord.Target))
                        {
                            cleanTranslateSentence.Add(new FilteredSource(tRecord.Target, filteredSent.StartIdx, filteredSent.Length, tRecord.MatchRate, tRecord.CorporaAccessType));
                        }
                        else
                        {
                            cleanTranslateSentence.Add(new FilteredSource(filteredSent.FilteredText, filteredSent.StartIdx, filteredSent.Length, tRecord.MatchRate, tRecord.CorporaAccessType));
                        }
                    }
                    catch
                    {
                        cleanTranslateSentence.Add(new FilteredSource(filteredSent.FilteredText, filteredSent.StartIdx, filteredSent.Length, tRecord.MatchRate, tRecord.CorporaAccessType));
                    }
                });
            }

            return cleanTranslateSentence;
        }

        //获取Match就调用该方法
        int j;
        /// <summary>
        /// Shared with ChangeText during one RestoreTranslation call. cleanTarSentence holds the
        /// translated runs, and j is the index of the next one waiting to be placed.
        /// RestoreTranslation resets both, so calls on the same instance must not overlap.
        /// </summary>
        List<FilteredSource> cleanTarSentence;
        /// <summary>
        /// Replaces a text run only when it is not blank and its index and length equal the pending
        /// run's StartIdx and Length, then advances j. Match positions only increase, so runs must
        /// be ordered by StartIdx, and a run whose position matches nothing holds back every run
        /// after it.
        /// </summary>
        private string ChangeText(Match m)
        {
            //根据索引获取具体内容
            string res = m.ToString();
            Group g = m.Groups[1];
            if (!string.IsNullOrEmpty(g.Value.Trim()) && cleanTarSentence != null && cleanTarSentence.Count > 0 && j < cleanTarSentence.Count
                && cleanTarSentence[j].StartIdx == g.Index && cleanTarSentence[j].Length == g.Length)
            {
                res = cleanTarSentence[j].FilteredText;
                j++;
            }
            return res;
        }

        /// <summary>
        ///  还原Html字符子串
        /// </summary>
        /// <param name="transRecord"></param>
        /// <returns></returns>
        public string RestoreTranslation(TransRecord transRecord)
        {
            // Example: source "<p>Hello</p>" with HtmlCleanTarget [("Bonjour", 3, 5)] returns
            // "<p>Bonjour</p>". The pattern is the text half of SplitByHtmlMark's pattern, so runs
            // start at the same indexes. Regex.Replace reports indexes in the original input, so a
            // replacement of a different length does not shift later comparisons.
            j = 0;
            string source = transRecord.Source;
            string richsource = source.Clone() as string;
            cleanTarSentence = transRecord.HtmlCleanTarget;
            richsource = Regex.Replace(richsource, @"(([^<>]*)(?=</?[a-z][a-z0-9]*[^<>]*>)|(?<=</?[a-z][a-z0-9]*[^<>]*>)([^<>]*))", new MatchEvaluator(ChangeText), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
            return richsource;
        }
        #endregion

        #region 不翻译标记，且内容只进行正文服从性过滤(废弃)
        /// <summary>
        /// Cut-off run read by ClearText. RestoreTranslationCorporaPriority sets it just before its
        /// Replace call.
        /// </summary>
        private FilteredSource fsPoint;

        /// <summary>
        /// Blanks every non-blank text run that starts at or before fsPoint.StartIdx and keeps
        /// later runs, so the cut-off run itself is removed too.
        /// </summary>
        private string ClearText(Match m)
        {
            //根据索引获取具体内容
            string res = m.ToString();
            Group g = m.Groups[1];
            if (!string.IsNullOrEmpty(g.Value.Trim()) && g.Index <= fsPoint.StartIdx)
            {
                res = string.Empty;
            }
            return res;
        }

        /// <summary>
        /// 还原Html字符子串
        /// </summary>
        /// <param name="transRecord"></param>
        /// <param name="documentConfig"></param>
        /// <param name="additionalInfo"></param>
        /// <returns></returns>
        public string RestoreTranslationCorporaPriority(TransRecord transRecord, DocumentConfig documentConfig, out CutOffPoint additionalInfo)
        {
            // additionalInfo starts as a new CutOffPoint and is replaced by the top of the stack
            // only when a point was pushed. Otherwise the source is returned unchanged.
            additionalInfo = new CutOffPoint();
            string source = transRecord.Source;
            string richsource = source.Clone() as string;
            Stack<CutOffPoint> stackCO = new Stack<CutOffPoint>();
            List<FilteredSource> fss = transRecord.HtmlCleanSource;
            string preSource = string.Empty;
            string subSource = string.Empty;

            CutOffPoint co;
            TransRecord hcRecord = new TransRecord();
            TransRecord hcTranslateRecord = new TransRecord();

            // Each pass appends the next run's text to subSource and looks up the whole
            // accumulated string, so runs A, B and C are looked up as A, AB and ABC. The lookup's
            // match rate and corpora type are written onto the run object, which is also an
            // element of transRecord.HtmlCleanSource.
            foreach (FilteredSource fs in fss)
            {
                subSource += fs.FilteredText;

                hcRecord.Source = subSource;
                hcTranslateRecord = Cache.Instance.GetTranslation(documentConfig, hcRecord);

                fs.MatchRate = hcTranslateRecord.MatchRate;
                fs.CorporaAccessType = hcTranslateRecord.CorporaAccessType;

                if (!string.IsNullOrEmpty((preSource)))
                {
                    co = new CutOffPoint(subSource, preSource, fs);
                    stackCO.Push(co);
                }
            }
            if (stackCO.Count > 0)
            {
                // Peek returns the last pushed point, which belongs to the longest accumulated
                // text.
                CutOffPoint pointO = stackCO.Peek();
                additionalInfo = pointO;
                string strAccum = pointO.AccumulativeTranslation;
                fsPoint = pointO.FilteredSource;
                // First blanks the text runs up to the cut-off run, then inserts the accumulated
                // translation just after the first '>'. When the result has no '>', IndexOf
                // returns -1 and the text goes at the very start.
                richsource = Regex.Replace(richsource, @"(([^<>]*)(?=</?[a-z][a-z0-9]*[^<>]*>)|(?<=</?[a-z][a-z0-9]*[^<>]*>)([^<>]*))", new MatchEvaluator(ClearText), RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
                //在第一个标记之后插入累计译文
                richsource = richsource.Insert(richsource.IndexOf(">") + 1, strAccum);
            }

            return richsource;
        }
        #endregion
        #endregion

        #region 高亮着色和设置只读属性方法
        /// <summary>
        /// 只读化Html标记
        /// </summary>
        /// <param name="rtb"></param>
        public void ProtectHtmlTags(RichTextBox rtb)
        {
            // All recognition patterns are joined into one alternation, so at each position the
            // block patterns are tried before the tag pattern. Because Multiline is used instead
            // of Singleline, '.' in the comment, doctype and style patterns does not cross line
            // breaks. Null background and font select HighlightProtectUseReg's light-blue
            // background and 10-point default font.
            string[] strHtmlTags = IdentifyHtmlPatterns.ToArray();

            string pattern = string.Join("|", strHtmlTags);
            HighlightProtectUseReg(rtb, pattern, Color.Black, null, null);
        }

        /// <summary>
        /// 非只读化Html标记
        /// </summary>
        /// <param name="rtb"></param>
        public void UnprotectHtmlTags(RichTextBox rtb)
        {
            string[] strHtmlTags = IdentifyHtmlPatterns.ToArray();

            string pattern = string.Join("|", strHtmlTags);

            //重新设置文本，避免运行Unprotect时报错
            string temp = rtb.Text;
            rtb.Clear();
            rtb.Text = temp;

            
            // With all three values null, each markup match gets the box's ForeColor, its
            // BackColor and the default font.
            HighlightUnProtectUseReg(rtb, pattern, null, null, null);
        }

        /// <summary>
        /// 非只读化并变位着色
        /// </summary>
        /// <param name="rtb"></param>
        /// <param name="pattern"></param>
        /// <param name="color"></param>
        /// <param name="backColor"></param>
        /// <param name="font"></param>
        public void HighlightUnProtectUseReg(RichTextBox rtb, string pattern, Color? color, Color? backColor, Font font)
        {
            // default(Color) is Color.Empty, so a null color or back color selects the box's own
            // ForeColor or BackColor below.
            Color colorNotNull = color ?? default(Color);
            Color backgroundColorNotNull = backColor ?? default(Color);
            // Matches come from the text as it stands when the loop starts. The loop changes only
            // formatting, never text, so later match indexes stay valid.
            for (Match m = Regex.Match(rtb.Text, pattern, RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.IgnoreCase); m.Success; m = m.NextMatch())
            {
                int selectionStart = m.Index;
                int selectionLength = m.Length;
                if (rtb.SelectionProtected)
                {
                    rtb.SelectionProtected = false;
                }
                rtb.SelectionStart = selectionStart;
                rtb.SelectionLength = selectionLength;
                // A null font gives each match its own new 10-point regular Font.
                if (font == null)
                {
                    rtb.SelectionFont = new Font("宋体", 10, FontStyle.Regular);
                }
                else
                {
                    rtb.SelectionFont = font;
                }
                //无效色值
                if (colorNotNull.Equals(Color.Empty))
                {
                    rtb.SelectionColor = rtb.ForeColor;
                }
                else
                {
                    rtb.SelectionColor = colorNotNull;
                }
                if (backgroundColorNotNull.Equals(Color.Empty))
                {
                    rtb.SelectionBackColor = rtb.BackColor;
                }
                else
                {
                    rtb.SelectionBackColor = backgroundColorNotNull;
                }
            }
        }

        /// <summary>
        /// 只读化并变位着色
        /// </summary>
        /// <param name="rtb"></param>
        /// <param name="pattern"></param>
        /// <param name="color"></param>
        /// <param name="backColor"></param>
        /// <param name="font"></param>
        public void HighlightProtectUseReg(RichTextBox rtb, string pattern, Color? color, Color? backColor, Font font)
        {
            // A null color becomes blue and a null back color becomes RGB(166, 202, 240).
            // ProtectHtmlTags passes Black, so its tags appear black on that background.
            Color colorNotNull = color ?? default(Color);
            Color backgroundColorNotNull = backColor ?? default(Color);

            for (Match m = Regex.Match(rtb.Text, pattern, RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.IgnoreCase); m.Success; m = m.NextMatch())
            {
                int selectionStart = m.Index;
                int selectionLength = m.Length;
                rtb.SelectionStart = selectionStart;
                rtb.SelectionLength = selectionLength;
                if (font == null)
                {
                    rtb.SelectionFont = new Font("宋体", 10, FontStyle.Regular);
                }
                else
                {
                    rtb.SelectionFont = font;
                }
                //无效色值
                if (colorNotNull.Equals(Color.Empty))
                {
                    rtb.SelectionColor = Color.Blue;
                }
                else
                {
                    rtb.SelectionColor = colorNotNull;
                }
                if (backgroundColorNotNull.Equals(Color.Empty))
                {
                    rtb.SelectionBackColor = Color.FromArgb(166, 202, 240);//浅蓝色
                }
                else
                {
                    rtb.SelectionBackColor = backgroundColorNotNull;
                }
                // Protection is set last, after the font and colors are applied to the range.
                // UnprotectHtmlTags is the counterpart that lifts it.
                if (rtb.SelectionProtected == false)
                {
                    rtb.SelectionProtected = true;
                }
            }
        }
        #endregion
    }
}
