namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// 应用程序中未被捕获的异常处理程序。
    /// </summary>
    /// <param name="a">用于不确定参数的占位符。</param>
    /// <returns>大概是处理的状态码，目前无任何意义。</returns>
    public delegate int UnhandledExceptionFilter(ref long a);
}
