/*
 * Holds a key and value string pair. Both are set only by the constructor and read through
 * getter-only properties. Language builds one for each "key=value" line.
 */
using System.Windows.Forms;

namespace MiteRia
{
    /// <summary>
    /// 列表结构
    /// </summary>
    public class TMiniDict
    {
        public string Key
        {
            get { return _Key; }
        }
        public string Value
        {
            get { return _Value; }
        }

        private string _Key = "";
        private string _Value = "";

        public TMiniDict(string sKey,string sValue)
        {
            _Key = sKey;
            _Value = sValue;
        }
    }
}
