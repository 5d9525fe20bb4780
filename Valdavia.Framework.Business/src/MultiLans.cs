/*
 * A plain holder for a main language, given as a numeric ID and a name, plus a list of Lan
 * entries; every value can be replaced through its property.
 */
using System.Collections.Generic;

namespace Valdavia.Framework.Business
{
    public class MultiLans
    {
        string _mainLanguage;
        List<Lan> _listLan;
        int _mainID = -1;
        public MultiLans(int mainID,string mainLanguage,List<Lan> listLan)
        {
            _mainID = mainID;
            _mainLanguage = mainLanguage;
            // The list is kept by reference, so later changes the caller makes to it show through
            // ListLan.
            _listLan = listLan;
        }
        public int MainID
        {
            get { return _mainID; }
            set { _mainID = value; }
        }
        public string MainLanguage
        {
            get
            {
                return _mainLanguage;
            }
            set { _mainLanguage = value; }
        }

        public List<Lan> ListLan
        {
            get
            {
                return _listLan;
            }
            set { _listLan = value; }
        }
    }
}
