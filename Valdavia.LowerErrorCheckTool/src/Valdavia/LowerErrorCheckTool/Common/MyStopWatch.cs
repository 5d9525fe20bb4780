/*
 * Wraps one shared Stopwatch in a singleton. Assigning Instance has no effect.
 */
using System.Diagnostics;

namespace Valdavia.LowerErrorCheckTool.Common
{
    /// <summary>
    /// 用于耗时统计的辅助类
    /// </summary>
    public class MyStopWatch
    {
        Stopwatch sw = new Stopwatch();

        static MyStopWatch _MyStopWatch = new MyStopWatch();
        public static MyStopWatch Instance
        {
            get
            {
                return _MyStopWatch;
            }
            set
            {
            }
        }

        public void Start()
        {
            // Reset before Start makes each measurement begin at zero instead of adding to the
            // previous elapsed time.
            sw.Reset();
            sw.Start();
        }

        public void Stop(string msg)
        {
            sw.Stop();
        }

      
    }
}
