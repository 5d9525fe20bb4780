/*
 * Pairs a source sentence with its target sentence; the constructor sets both, and the Source and
 * Target properties can replace them.
 */
namespace Valdavia.VstoAddIn.Vsto
{
	/// <summary>
	/// HistorySent 的摘要说明。
	/// </summary>
	public class HistorySent
	{
		string _source;		//原句子
		string _target;		//目标句子
		public HistorySent(string inSource, string inTarget)
		{
			_source = inSource;
			_target = inTarget;
		}
		public string Source
		{
			get { return _source; }
			set { _source = value; }
		}
		public string Target
		{
			get { return _target; }
			set { _target = value; }
		}
	}
}
