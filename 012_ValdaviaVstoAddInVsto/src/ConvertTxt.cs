/*
 * Wraps the native docconverts.dll so callers can turn a document into a text file. The Instance
 * property creates one shared object on first access. Its private constructor loads the library
 * from the work folder and shows a message when the returned handle is 0. ConvertToTxt and
 * UnInitConverter each look up their export by name on every call, bind it to a delegate and
 * invoke it. Both catch exceptions and show a message, and ConvertToTxt then reports false.
 */
using System;
using Microsoft.Win32;
using Valdavia.Framework.Business;
using System.Windows.Forms;
using Valdavia.Framework.Utility;

namespace Valdavia.VstoAddIn.Vsto
{
    /// <summary>
    /// 这个类封装了调用 docconverts.dll 的功能
    /// </summary>
    public class ConvertTxt
    {
        /// <summary>
        /// The export takes both paths by reference, so the delegate declares ref object parameters
        /// to match that signature.
        /// </summary>
        private delegate bool TConvertTxt(ref object aSrcFile, ref object aTxtFile);//定义函数指针类型
        private delegate void TUnInitConverter(); //如果函数没有返回,也没有参数,也可以不定义

        private TConvertTxt _ConvertTxt;
        private TUnInitConverter _UnInitConverter;
        
        /// <summary>
        /// Handle returned by LoadLibrary; 0 means loading failed, and every later export lookup
        /// uses this value.
        /// </summary>
        private int _DllHandle;

        string DllName = PubFunction.WorkPath() + "\\docconverts.dll";
        
        //ConvertTxt构造函数
        private ConvertTxt()
        {
            //LoadLibrary在装载接口DLL的时候需要给出DLL的绝对路径
            _DllHandle = DllLoader.LoadLibrary(DllName);

            //标识装载动态库是否成功
            if (_DllHandle == 0)
            {
                MessageBox.Show(Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("docconverts 模块加载失败"));
            }
            
        }

        static ConvertTxt FConvertTxt = null;
        /// <summary>
        /// 统一在这里进行动态库的挂接和摘除 单例模式
        /// </summary>
        public static ConvertTxt Instance
        {
            get
            {
                if (FConvertTxt == null)
                {

                    FConvertTxt = new ConvertTxt();

                }
                return FConvertTxt;
            }
        }

        #region 将文件转换txt

        //将文件转换txt
        public bool ConvertToTxt(string srcFile, string txtFile)
        {
            //因为csheader中存在ref参数，故统一用object值传过去
            try
            {

                // The export is resolved again on each call rather than cached, and a null result
                // leads to the false return below.
                _ConvertTxt = (TConvertTxt)DllLoader.GetAddress(_DllHandle, "Convert2TxtEx", typeof(TConvertTxt));
                if (_ConvertTxt != null)
                {
                    //各个参数都必须是引用
                    object src = srcFile;
                    object txt = txtFile;

                    return _ConvertTxt(ref src, ref txt);
                    
                }
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("docconverts 访问出错") ?? "", ex.Message);
                return false;
            }
        }

        //转换结束，释放接口 此函数为一对
        public void UnInitConverter()
        {
            try
            {
                _UnInitConverter = (TUnInitConverter)DllLoader.GetAddress(_DllHandle, "UnInitConverter", typeof(TUnInitConverter));
                    if (_UnInitConverter != null)
                    {
                        
                        _UnInitConverter();
                    }
                    

            }
            catch (Exception ex)
            {
                MessageBox.Show(Valdavia.Framework.Business.MultiLanSwitchMana.GetALanguageText("docconverts-UnInitConverter 访问出错") ?? "", ex.Message);
            }
        }
       
        #endregion
    }
}
