/*
 * Static helpers over the Word object model for moving the selection, narrowing ranges past
 * surrounding blanks and running Find. TrimBlanks works on a duplicate range and hands the trimmed
 * text to GetTrimmedRange to move its ends. The ExecuteFind overloads fill every optional
 * Find.Execute argument with Missing except the ones they take. The selection and loop methods
 * build on them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Valdavia.Framework.Business;

namespace Valdavia.VstoAddIn.Vsto
{
    public class WordHelper
    {
        //移到文档开头
        public static void GoToTheBeginning(Selection selection)
        {
            object Unit;
            object Extend;
            Unit=WdUnits.wdStory ;
            Extend =System.Reflection.Missing .Value ;
            selection.HomeKey (ref Unit ,ref Extend );
        }

        /// <summary>
        /// Moves the given range itself, not a copy, by the offset of trimmedText inside
        /// originalText. Example: originalText "  abc\r" and trimmedText "abc" give IndexOf 2.
        /// Start moves forward 2, and End becomes the new Start plus 3.
        /// </summary>
        public static Range GetTrimmedRange(Range comeRange,string originalText,string trimmedText)
        {
            Range returnRange = comeRange;
            if (trimmedText != originalText)
            {
                int start = originalText.IndexOf(trimmedText);
                returnRange.Start = returnRange.Start + start;
                returnRange.End = returnRange.Start + trimmedText.Length;
            }

            return returnRange;

        }

        //去除空格、制表符、回车等
        public static Range TrimBlanks(Range range)
        {
            // Works on a duplicate so the caller's range stays unchanged.
            Range newRange = range.Duplicate;

            string orgnText = newRange.Text;
            string baseText = string.Empty;
            if ((newRange!=null)&&(!string.IsNullOrEmpty(orgnText)))
            {
                baseText = orgnText.Trim();
                char[] chars=new char[]{'\r','\n','\v',' '};
                // When the text is all blanks, baseText ends up empty. IndexOf then returns 0 in
                // GetTrimmedRange, and the range collapses to an empty range at its start.
                baseText = baseText.Trim(chars);
                newRange = WordHelper.GetTrimmedRange(newRange, orgnText, baseText);

            }

            return newRange;
            
        }

        public static List<Range> ConvertCharacters(Characters chs)
        {
            
            List<Range> rangeListTemp = new List<Range>();

            // Each item of the Characters collection is a one-character Range, copied into the
            // list in enumeration order.
            foreach (Range varchar in chs)
            {
                rangeListTemp.Add(varchar);
                
            }

            return rangeListTemp;
        }

        public static bool ExecuteFind(Find find, string strFindText, 
            object wrapFind, object forwardFind)
        {
            object FindText;
            object replaceWith = System.Reflection.Missing.Value;
            object replace = System.Reflection.Missing.Value;
            object matchCase = System.Reflection.Missing .Value;
            object matchWholeWord = System.Reflection.Missing.Value;
            object matchWildCards = System.Reflection.Missing.Value;
            object matchSoundsLike = System.Reflection.Missing.Value;
            object matchAllWordForms = System.Reflection.Missing.Value;
            object forward=forwardFind;
            object wrap =wrapFind ;  //根据wrapFind为真还是假来决定是循环查找还是不用循环查找执行替换操作
            object format = System.Reflection.Missing.Value;
            object match_KashidaDependentForms = System.Reflection.Missing.Value;
            object match_DiacriticDependentFormss= System.Reflection.Missing.Value;
            object match_Control = System.Reflection.Missing.Value;
            object match_AlefHamzaDependentForms =System.Reflection.Missing.Value;

            // An empty search string falls back to the text already set on the Find object.
            if ((strFindText == "")||(strFindText == string.Empty))
            {
                FindText = find.Text;
            }
            else
            {
                FindText = strFindText;
            }
            // Clears formatting criteria left from earlier searches so they do not narrow this
            // one.
            find.ClearFormatting();

            bool executeFind=find.Execute(ref FindText, ref matchCase, ref matchWholeWord,
                ref matchWildCards, ref matchSoundsLike, ref matchAllWordForms, ref forward, ref wrap,
                ref format, ref replaceWith, ref replace, ref match_KashidaDependentForms, ref match_DiacriticDependentFormss, ref match_AlefHamzaDependentForms, ref match_Control);

            if (executeFind)
            {
                PubFunction.TestMsg("find: " + FindText);
            }
            else
            {
                PubFunction.TestMsg("not find: " + FindText);
            }
            return executeFind;
        }

        /// <summary>
        /// Uses the Find object's own Text and passes Missing for direction and wrap.
        /// </summary>
        public static bool ExecuteFind(Find find)
        {
            return WordHelper.ExecuteFind(find, find.Text, System.Reflection.Missing.Value,
            System.Reflection.Missing.Value);
        }


        /// <summary>
        /// Turns off MatchByte, then searches the selection with Missing for direction and wrap.
        /// </summary>
        public static bool FindInSelection(Selection Selection, string strFindText)
        {
            Find find = Selection.Find;
            find.MatchByte = false;

            return ExecuteFind(find, strFindText, 
                System.Reflection.Missing.Value, System.Reflection.Missing.Value);
        }

        /// <summary>
        /// 查找并循环
        /// </summary>
        /// <param name="Selection"></param>
        /// <param name="findText"></param>
        public static void FindInSelectionByLoop(Selection Selection, string findText)
        {

            //枚举选择区域中文本。需要一个循环来完成些功能。
            Find find = Selection.Find;
            find.Text = findText;// 要查找的字符串
            find.Forward = true;
            find.Wrap = WdFindWrap.wdFindStop;
            //并根据选区查找
            WordHelper.ExecuteFind(find);
            // A successful Find on a Selection moves the selection to the match, so each pass
            // resumes after it. With wdFindStop, the loop ends once a search reaches the end
            // without a hit.
            while (find.Found)
            {
                WordHelper.ExecuteFind(find);
            }


        }

    }//结束类
}
