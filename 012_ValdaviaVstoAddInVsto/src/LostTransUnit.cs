/*
 * Carries a number and a text as a plain data record. The parameterless constructor leaves No at 0
 * and Text null until the properties are set.
 */
using System;

namespace Valdavia.VstoAddIn.Vsto
{
	/// <summary>
	/// LostTransUnit 的摘要说明。
	/// </summary>
    public class LostTransUnit
    {
        private Int32 _no;
        public Int32 No
        {
            get { return this._no; }
            set { this._no = value; }
        }

        private String _text;
        public String Text
        {
            get { return this._text; }
            set { this._text = value; }
        }

        public LostTransUnit()
        {

        }
        public LostTransUnit(Int32 no, String text)
        {
            this._no = no;
            this._text = text;
        }
    }
}
