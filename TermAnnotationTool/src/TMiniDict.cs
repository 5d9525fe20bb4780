/*
 * A mutable pair of strings. Common builds lists of these from ini lines, where Key is the
 * translated left side and Value the raw right side.
 */
using System;

namespace Valdavia.Framework.Business
{
    public class TMiniDict
    {
        private String _Key = "";
        private String _Value = "";

        public TMiniDict(String sKey, String sValue)
        {
            _Key = sKey;
            _Value = sValue;
        }

        public string Key
        {
            get { return _Key; }
            set { _Key = value; }
        }

        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

    }
}
