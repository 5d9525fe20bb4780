/*
 * Collects the ControlInfo wrappers of one registered form and refreshes them together. Each
 * wrapper gets this object's LanID and LanTextList when added and again on every Refresh. Changing
 * either property therefore takes effect at the next Refresh without rebuilding the list.
 */
using System.Collections.Generic;

using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// Form信息
    /// </summary>
    public class FormInfo
    {
        /// <summary>
        /// 窗体名称
        /// </summary>
        private string _name;

        /// <summary>
        /// 目标语言列表
        /// </summary>
        private List<MultiLanguage> _lanTextList;

        /// <summary>
        /// 窗体名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 目标语言列表
        /// </summary>
        public List<MultiLanguage> LanTextList
        {
            get { return _lanTextList; }
            set { _lanTextList = value; }
        }

        /// <summary>
        /// 控件列表
        /// </summary>
        public List<ControlInfo> _controlList = new List<ControlInfo>();

        /// <summary>
        /// 目标语言设置
        /// </summary>
        private string _lanID = "2052";

        public string LanID
        {
            get { return _lanID; }
            set { _lanID = value; }
        }

        /// <summary>
        /// 添加一个控件
        /// </summary>
        /// <param name="c"></param>
        public void AddOneControl(Control c)
        {
            ControlInfo ci = CtrlInfoFactory.NewCtrlInfo(c);
            if (ci != null)
            {
                // This passes the list reference, not a copy, so each wrapper sees entries added
                // to the shared list later. LanTextList should be assigned before controls are
                // added.
                ci.LanTextList = _lanTextList;
                ci.LanID = _lanID;
                this._controlList.Add(ci);
            }
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            this._controlList.Clear();
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            foreach (ControlInfo c in _controlList)
            {
                // Settings are pushed again before each control refreshes, so they follow any
                // change made since the control was added.
                c.LanID = _lanID;
                c.LanTextList = _lanTextList;
                c.Refresh();
            }
        }
    }
}
