/*
 * Binds an ID, a Word Range, the text taken from it and a WordObjectFrom kind into one entity. The
 * text is kept in its own string field. It does not follow later edits to the range and has to be
 * reassigned if the two should match.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 实现待翻译文本实体的范围及类容绑定
    /// </summary>
    public class TextEntity
    {
        private int _ID  ;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private Range _range;
        public Range Range
        {

            get
            {
                return _range;
            }
            set
            {
                _range = value;
            }
        }
        private string _text;	//string object not be reduced
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        //标记是单词,表格，批注
        private WordObjectFrom _woType;
        public WordObjectFrom WoType
        {
            get { return _woType; }
            set { _woType = value; }
        }

        public TextEntity(int id,Range rng, string text,WordObjectFrom woType)
        {
            this._ID = id;
            this._range = rng;
            this._text = text;
            this._woType = woType;
        }

        /// <summary>
        /// Leaves ID at 0 and Range and Text null until the properties are set.
        /// </summary>
        public TextEntity()
        {
        }
    }
}
