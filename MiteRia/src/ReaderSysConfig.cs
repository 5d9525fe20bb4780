/*
 * Holds two settings objects for the reader. ReaderSysConfig is a plain in-memory bag of layer
 * type, language values and IDs, and source and target paths. MainSysConfig carries display fonts
 * and colours, a default charset name, a rows-per-segment count, a machine-translation type and an
 * interface language ID. It persists these to MainSysConfig.ini in the application startup folder:
 * the bool constructor reads the file, the static WriteMainSysConfig writes every field back in
 * the same text forms, and Duplicate gives a field-by-field copy. Fonts are stored as
 * name;size;style and colours as signed ARGB integers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Valdavia.Framework.Utility;

namespace MiteRia
{
    /// <summary>
    /// Nothing here is loaded or saved; every member starts empty, zero or false and is set by
    /// callers.
    /// </summary>
    public class ReaderSysConfig
    {
        #region 私有变量字段
        private int _LayerType = 0;
        private string _SrcLanguageValue = "";
        private string _TarLanguageValue = "";
        private string _SrcFilePath = "";
        private string _TarFilePath = "";
        /// <summary>
        /// These three are public fields with no property wrapper, so callers read and write them
        /// directly.
        /// </summary>
        public string _SrcLanguageID = "";
        public string _TarLanguageID = "";
        public bool _MtIsChage = false;
        #endregion

        #region public
        #region 图层标志
        public int LayerType
        {
            get
            {
                return _LayerType;
            }
            set
            {
                _LayerType = value;
            }
        }
        #endregion

        #region 原文语言
        public string SrcLanguageValue
        {
            get
            {
                return _SrcLanguageValue;
            }
            set
            {
                _SrcLanguageValue = value;
            }
        }
        #endregion

        #region 译文语言
        public string TarLanguageValue
        {
            get
            {
                return _TarLanguageValue;
            }
            set
            {
                _TarLanguageValue = value;
            }
        }
        #endregion

        #region 原文打开的文件或文件夹的路径 
        /// <summary>
        /// Holds a path exactly as given; nothing here checks that it exists.
        /// </summary>
        public string SrcFilePath
        {
            get
            {
                return _SrcFilePath;
            }
            set
            {
                _SrcFilePath = value;
            }
        }
        #endregion

        #region 译文打开的文件或文件夹的路径 
        public string TarFilePath
        {
            get
            {
                return _TarFilePath;
            }
            set
            {
                _TarFilePath = value;
            }
        }
        #endregion
        #endregion

        public ReaderSysConfig()
        {
        }
    }

    /// <summary>
    /// Fields start at the defaults below. The parameterless constructor keeps them, while the bool
    /// constructor overlays values read from the ini file.
    /// </summary>
    public class MainSysConfig
    {
        #region 私有变量字段
        private Font _ShowFont = new Font("宋体", 10, FontStyle.Regular);//显示原文等的字体

        /// <summary>
        /// Each default colour is fully opaque, because the three-argument FromArgb sets alpha to
        /// 255.
        /// </summary>
        private Color _SrcShowColor = Color.FromArgb(96, 0, 96);//显示原文等的颜色
        private Color _TarShowColor = Color.FromArgb(0, 96, 0);//显示译文等的颜色
        private Color _SrcTextBgColor = Color.FromArgb(248, 248, 234);//原文文本编辑框背景色
        private Color _TarTextBgColor = Color.FromArgb(234, 238, 238);//译文文本编辑框背景色
        private Color _ControlBgColor = Color.FromArgb(234, 238, 238);//控件背景色
        private Color _ControlSrcFontColor = Color.FromArgb(96, 0, 96);//控件原文前后缀的颜色
        private Color _ControlTarFontColor = Color.FromArgb(0, 96, 0);//控件译文前后缀的颜色

        private Font _SelectFont = new Font("宋体", 10, FontStyle.Bold);//显示原文等在检索到此时的字体
        private Color _SelectColor = Color.Red;//显示原文等在检索到此时的颜色

        private string _fileType = "GB2312";//文件默认字符集
        private int _RowNumForOne = 100;//文件内容切分
        private int _MtType = 2;//载入和保存机器翻译类型
        private int _LanID = 2052;//界面语言ID
        #endregion

        /// <summary>
        /// Leaves every field at its default without touching the ini file; Duplicate relies on
        /// this.
        /// </summary>
        public MainSysConfig()
        {
        }
        /// <summary>
        /// Choosing this overload triggers loading from the startup folder. A missing file is
        /// created empty and all defaults are kept, while an existing file is read key by key in
        /// the order below.
        /// </summary>
        public MainSysConfig(bool loadParaBool)
        {
            string ConfigFiePath = Application.StartupPath + "\\MainSysConfig.ini";
            if (!File.Exists(ConfigFiePath))
            {
                // Close releases the handle that File.Create returns, so the file is not left
                // open.
                File.Create(ConfigFiePath).Close();
            }
            else
            {
                IniFile iniFile = new IniFile(ConfigFiePath);
                if (iniFile != null)
                {
                    // All reads share one try block. The first key that fails to convert stops
                    // loading: fields read before it keep their loaded values, every later field
                    // keeps its default, and no error is reported.
                    try
                    {
                        // The value looks like "Arial;12;Bold, Italic": the font name, the size
                        // and the FontStyle text that WriteMainSysConfig stores. Fewer than three
                        // parts leaves the default font in place.
                        string ShowFontStr = iniFile.IniReadValue("MainSysConfig", "ShowFont");
                        if (ShowFontStr.Length > 0)
                        {
                            string[] ShowFontArray = ShowFontStr.Split(';');
                            if (ShowFontArray.Length >= 3)
                            {
                                FontStyle showFontStyle = FontStyle.Regular;
                                // Regular is the zero flag and prints on its own, so it is checked
                                // first. Otherwise the flag names are separated by commas and
                                // spaces, hence the Split and Trim. For "Bold, Italic" the loop
                                // ORs Bold and then Italic into the Regular start, giving
                                // Bold|Italic; an unknown name is skipped.
                                if (!FontStyle.Regular.ToString().Equals(ShowFontArray[2].Trim()))//如果是常规
                                {
                                    string[] styleArray = ShowFontArray[2].Split(',');
                                    for (int i = 0; i < styleArray.Length; i++)
                                    {
                                        if (FontStyle.Bold.ToString().Equals(styleArray[i].Trim()))//如果是粗体
                                            showFontStyle = showFontStyle | FontStyle.Bold;
                                        else if (FontStyle.Italic.ToString().Equals(styleArray[i].Trim()))//如果是斜体
                                            showFontStyle = showFontStyle | FontStyle.Italic;
                                        else if (FontStyle.Strikeout.ToString().Equals(styleArray[i].Trim()))//如果是删除线
                                            showFontStyle = showFontStyle | FontStyle.Strikeout;
                                        else if (FontStyle.Underline.ToString().Equals(styleArray[i].Trim()))//如果是下划线
                                            showFontStyle = showFontStyle | FontStyle.Underline;
                                    }
                                }
                                // The size is parsed with the current culture, matching how
                                // Size.ToString wrote it, so "12" becomes 12f.
                                _ShowFont = new Font(ShowFontArray[0], (float)(Convert.ToDouble(ShowFontArray[1])), showFontStyle);
                            }
                        }
                        // Each colour is rebuilt from the signed ARGB integer written by ToArgb.
                        // For example, the default (96, 0, 96) is stored as -10485664, and
                        // FromArgb restores alpha 255 with the same RGB values.
                        _SrcShowColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "SrcShowColor")));
                        _TarShowColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "TarShowColor")));
                        _SrcTextBgColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "SrcTextBgColor")));
                        _TarTextBgColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "TarTextBgColor")));
                        _ControlBgColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "ControlBgColor")));
                        _ControlSrcFontColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "ControlSrcFontColor")));
                        _ControlTarFontColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "ControlTarFontColor")));
                        // Parsed exactly like ShowFont above, so the same format and fallback
                        // rules apply.
                        string SelectFontStr = iniFile.IniReadValue("MainSysConfig", "SelectFont");
                        if (SelectFontStr.Length > 0)
                        {
                            string[] SelectFontArray = SelectFontStr.Split(';');
                            if (SelectFontArray.Length >= 3)
                            {
                                FontStyle showFontStyle = FontStyle.Regular;
                                if (!FontStyle.Regular.ToString().Equals(SelectFontArray[2].Trim()))//如果是常规
                                {
                                    string[] styleArray = SelectFontArray[2].Split(',');
                                    for (int i = 0; i < styleArray.Length; i++)
                                    {
                                        if (FontStyle.Bold.ToString().Equals(styleArray[i].Trim()))//如果是粗体
                                            showFontStyle = showFontStyle | FontStyle.Bold;
                                        else if (FontStyle.Italic.ToString().Equals(styleArray[i].Trim()))//如果是斜体
                                            showFontStyle = showFontStyle | FontStyle.Italic;
                                        else if (FontStyle.Strikeout.ToString().Equals(styleArray[i].Trim()))//如果是删除线
                                            showFontStyle = showFontStyle | FontStyle.Strikeout;
                                        else if (FontStyle.Underline.ToString().Equals(styleArray[i].Trim()))//如果是下划线
                                            showFontStyle = showFontStyle | FontStyle.Underline;
                                    }
                                }
                                _SelectFont = new Font(SelectFontArray[0], (float)(Convert.ToDouble(SelectFontArray[1])), showFontStyle);
                            }
                        }
                        _SelectColor = Color.FromArgb(Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "SelectColor")));
                        // The charset name is taken as returned, with no conversion or check.
                        _fileType = iniFile.IniReadValue("MainSysConfig", "fileType");
                        // A non-numeric RowNumForOne leaves MtType and LanID at their defaults,
                        // because loading stops at the first failure.
                        _RowNumForOne = Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "RowNumForOne"));
                        _MtType = Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "MtType"));
                        _LanID = Convert.ToInt32(iniFile.IniReadValue("MainSysConfig", "LanID"));
                    }
                    catch
                    {
                    }
                }
            }
        }
        #region MainSysConfig
        /// <summary>
        /// Copies every field into a new instance built with the parameterless constructor, so the
        /// ini file is not read. Colours are structs and are copied, but the two Font objects are
        /// shared with the original rather than cloned.
        /// </summary>
        public MainSysConfig Duplicate
        {
            get
            {
                MainSysConfig Ret = new MainSysConfig();
                Ret._ShowFont = this._ShowFont;
                Ret._SrcShowColor = this._SrcShowColor;
                Ret._TarShowColor = this._TarShowColor;
                Ret._SrcTextBgColor = this._SrcTextBgColor;
                Ret._TarTextBgColor = this._TarTextBgColor;
                Ret._ControlBgColor = this._ControlBgColor;
                Ret._ControlSrcFontColor = this._ControlSrcFontColor;
                Ret._ControlTarFontColor = this._ControlTarFontColor;
                Ret._SelectFont = this._SelectFont;
                Ret._SelectColor = this._SelectColor;
                Ret._fileType = this._fileType;
                Ret._RowNumForOne = this._RowNumForOne;
                Ret._MtType = this._MtType;
                Ret._LanID = this._LanID;
                return Ret;
            }
        }

        /// <summary>
        /// Writes all fourteen keys to section MainSysConfig of the startup folder's ini file, in
        /// the forms the bool constructor parses back. Any exception is swallowed, so a failed save
        /// is silent. No setter in this class persists anything; only this call does.
        /// </summary>
        public static void WriteMainSysConfig(MainSysConfig msc)
        {
            try
            {
                string ConfigFiePath = Application.StartupPath + "\\MainSysConfig.ini";
                IniFile MainSysConfig = new IniFile(ConfigFiePath);
                if (MainSysConfig != null)
                {
                    // Style is concatenated through its enum ToString, so combined flags appear as
                    // "Bold, Italic", and Size uses the current culture's decimal separator. The
                    // constructor's Split(';') and Split(',') depend on exactly this layout.
                    MainSysConfig.IniWriteValue("MainSysConfig", "ShowFont", msc._ShowFont.Name + ";" + msc._ShowFont.Size.ToString() + ";" + msc._ShowFont.Style);
                    // ToArgb packs alpha, red, green and blue into one signed int, which is why
                    // colours at alpha 255 are written as negative numbers.
                    MainSysConfig.IniWriteValue("MainSysConfig", "SrcShowColor", msc._SrcShowColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "TarShowColor", msc._TarShowColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "SrcTextBgColor", msc._SrcTextBgColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "TarTextBgColor", msc._TarTextBgColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "ControlBgColor", msc._ControlBgColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "ControlSrcFontColor", msc._ControlSrcFontColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "ControlTarFontColor", msc._ControlTarFontColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "SelectFont", msc._SelectFont.Name + ";" + msc._SelectFont.Size.ToString() + ";" + msc._SelectFont.Style);
                    MainSysConfig.IniWriteValue("MainSysConfig", "SelectColor", msc._SelectColor.ToArgb().ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "fileType", msc._fileType.ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "RowNumForOne", msc._RowNumForOne.ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "MtType", msc._MtType.ToString());
                    MainSysConfig.IniWriteValue("MainSysConfig", "LanID", msc._LanID.ToString());
                }
            }
            catch
            {
            }
        }
        #region 显示文本时的字体
        /// <summary>
        /// The setter stores the given Font reference as is, and copies made by Duplicate share it.
        /// </summary>
        public Font ShowFont
        {
            get
            {
                return _ShowFont;
            }
            set
            {
                _ShowFont = value;
            }
        }
        #endregion

        #region 原文颜色
        /// <summary>
        /// Colour setters accept any alpha value, and it is kept through ToArgb and FromArgb on
        /// save and load.
        /// </summary>
        public Color SrcShowColor
        {
            get
            {
                return _SrcShowColor;
            }
            set
            {
                _SrcShowColor = value;
            }
        }
        #endregion

        #region 译文颜色
        public Color TarShowColor
        {
            get
            {
                return _TarShowColor;
            }
            set
            {
                _TarShowColor = value;
            }
        }
        #endregion

        #region 原文背景色
        public Color SrcTextBgColor
        {
            get
            {
                return _SrcTextBgColor;
            }
            set
            {
                _SrcTextBgColor = value;
            }
        }
        #endregion

        #region 译文背景色
        public Color TarTextBgColor
        {
            get
            {
                return _TarTextBgColor;
            }
            set
            {
                _TarTextBgColor = value;
            }
        }
        #endregion

        #region 控件背景色
        public Color ControlBgColor
        {
            get
            {
                return _ControlBgColor;
            }
            set
            {
                _ControlBgColor = value;
            }
        }
        #endregion

        #region 控件原文第一行的前后缀的颜色
        public Color ControlSrcFontColor
        {
            get
            {
                return _ControlSrcFontColor;
            }
            set
            {
                _ControlSrcFontColor = value;
            }
        }
        #endregion

        #region 控件译文第二行的前后缀的颜色
        public Color ControlTarFontColor
        {
            get
            {
                return _ControlTarFontColor;
            }
            set
            {
                _ControlTarFontColor = value;
            }
        }
        #endregion

        #region 检索到的字体的显示
        public Font SelectFont
        {
            get
            {
                return _SelectFont;
            }
            set
            {
                _SelectFont = value;
            }
        }
        #endregion

        #region 检索到时的字体的颜色
        public Color SelectColor
        {
            get
            {
                return _SelectColor;
            }
            set
            {
                _SelectColor = value;
            }
        }
        #endregion

        #region 文件默认字符集
        /// <summary>
        /// Saved and loaded under the key fileType, with a lower-case f.
        /// </summary>
        public string FileType
        {
            get
            {
                return _fileType;
            }
            set
            {
                _fileType = value;
            }
        }
        #endregion

        #region 机器翻译类型
        /// <summary>
        /// Any integer is accepted and saved; no range is enforced here.
        /// </summary>
        public int MtType
        {
            get
            {
                return _MtType;
            }
            set
            {
                _MtType = value;
            }
        }
        #endregion

        #region 按照每几行分段
        /// <summary>
        /// Nothing stops zero or negative values; the value is written and read back as is.
        /// </summary>
        public int RowNumForOne
        {
            get
            {
                return _RowNumForOne;
            }
            set
            {
                _RowNumForOne = value;
            }
        }
        #endregion

        #region 界面语言ID
        /// <summary>
        /// Stored as a plain integer under the LanID key; nothing in this class interprets it.
        /// </summary>
        public int LanID
        {
            get
            {
                return _LanID;
            }
            set
            {
                _LanID = value;
            }
        }
        #endregion
        #endregion
    }


}
