/*
 * Turns keyboard shortcut text into one spelling based on the Windows Forms Keys names. A shortcut
 * typed in settings and a key press both come out in this form. Each shortcut property reads a raw
 * string from SysConfig.Instance and passes it to FilterKeyboardShortcutsString, which uppercases
 * it, renames modifiers, strips spaces and puts D before digits. OrganizeSysKeyboardShortcuts
 * works from the other side: it builds a string from a KeyEventArgs, and TranslateSyskeyboardInfo
 * then collapses the repeated modifier text. The class is used through a lazily created Instance,
 * whose constructor also loads the aidedTranslation/shortcuts configuration section.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Valdavia.VstoAddIn.Vsto
{
	public class KeyboardShortcutsHelper
	{
		#region Constundtor

		private NameValueCollection nvc = null;
		public KeyboardShortcutsHelper()
		{
			// GetSection returns null when the section is absent, and the cast then leaves nvc
			// null. A section of another type makes the cast throw InvalidCastException, which
			// surfaces on the first Instance access.
			nvc = (System.Collections.Specialized.NameValueCollection)ConfigurationManager.GetSection("aidedTranslation/shortcuts");
			
		}

		#endregion

		#region Instance

		private static KeyboardShortcutsHelper _instance = null;

		public static KeyboardShortcutsHelper Instance
		{
			get
			{
				// Created on the first read of Instance. Later reads return the same object, so
				// the section above is loaded once for it.
				if (_instance == null)
				{
					_instance = new KeyboardShortcutsHelper();
				}

				return _instance;
			}
		}

		#endregion

		#region Shortcuts Get Method

		/// <summary>
		/// changing windows size shortcut
		/// </summary>
		public string ResizeWindowShortcut
		{
			get
			{
				// Each property reads its raw text from SysConfig.Instance on every access and
				// normalizes it, so a null setting throws NullReferenceException inside
				// FilterKeyboardShortcutsString.
				return FilterKeyboardShortcutsString(SysConfig.Instance.ResizeWindow);
			}
		}

		/// <summary>
		/// change font size shortcut.
		/// </summary>
		public string ChangeFontSizeShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.ChangeFontSize);
			}
		}

		/// <summary>
		/// change copy text shortcut.
		/// </summary>
		public string CopyTextShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.CopyText);
			}
		}

		/// <summary>
		/// revocation of translation.
		/// </summary>
		public string UndoTranslate
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.UndoTranslate);
			}
		}

		/// <summary>
		/// Add the Term to the terms databases.
		/// </summary>
		public string AddTerm
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.AddTerm);
			}
		}

		/// <summary>
		/// matching words need to contrast.
		/// </summary>
		public string MatchingWordsContrastShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.MatchingContrast);
			}
		}

		/// <summary>
		/// to open translation assistant pane.
		/// </summary>
		public string TranslationAssistantShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.TranslationAssistant);
			}
		}

		/// <summary>
		/// to set up properties page.
		/// </summary>
		public string ToSetPropertiesShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.ToSetProperties);
			}
		}

		/// <summary>
		/// all character translation shortcut.
		/// </summary>
		public string AuxiliaryTranslationShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.AuxiliaryTranslation);
			}
		}

		/// <summary>
		/// all automatic translation shortcut.
		/// </summary>
		public string AutomaticTranslationShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.AutomaticTranslation);
			}
		}

		/// <summary>
		/// target to preview the machine translation.
		/// </summary>
		public string PreviewTheMachineTranslationShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.PreviewTheMachineTranslation);
			}
		}

		/// <summary>
		/// To view the Transed/Draft/Revised document
		/// </summary>
		public string ViewTheTransedShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.ViewTheTransed);
			}
		}

		/// <summary>
		/// 批量添加术语
		/// </summary>
		public string AddTermsShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.AddTerms);
			}
		}

		/// <summary>
		/// 注释术语
		/// </summary>
		public string NotationTermsShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.NotationTerms);
			}
		}

		/// <summary>
		/// 批量删除术语
		/// </summary>
		public string DeleteTermsShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.DeleteTerms);
			}
		}

		/// <summary>
		/// 去除原译文
		/// </summary>
		public string RemoveTheSourceShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.RemoveTheSource);
			}
		}

		/// <summary>
		/// 导出译文 快捷键
		/// </summary>
		public string ExportTranslationDraftShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.ExportTranslationDraft);
			}
		}

		/// <summary>
		/// 批量替换 快捷键
		/// </summary>
		public string BatchReplacementShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.BatchReplacement);
			}
		}

		/// <summary>
		/// 提交修订语料
		/// </summary>
		public string SubmitRevisedCorpusShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.SubmitRevisedCorpus);
			}

		}

		/// <summary>
		/// 语向词
		/// </summary>
		public string ElpTaskShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.ElpTask);
			}
		}

        /// <summary>
        /// 版本信息
        /// </summary>
        public string ReleaseInfoShortcut
        {
            get
            {
                return FilterKeyboardShortcutsString(SysConfig.Instance.ReleaseInfo);
            }
        }

		/// <summary>
		/// 反馈
		/// </summary>
		public string FeedbackShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.Feedback);
			}
		}

		/// <summary>
		/// 关于TCloud
		/// </summary>
		public string AboutTCloudShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.AboutTCloud);
			}
		}
		/// <summary>
		/// 帮助快捷键
		/// </summary>
		public string HelpInformationShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.HelpInformation);
			}
		}

		/// <summary>
		/// 打开查看项目疑问
		/// </summary>
		public string ViewProjectQuestionedShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.ViewProjectQuestioned);
			}
		}

		/// <summary>
		/// 打开查看项目术语
		/// </summary>
		public string ViewProjectTermShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.ViewProjectTerm);
			}
		}

		/// <summary>
		/// Like the properties above, this returns normalized text, here
		/// SysConfig.Instance.LowerErrorCheck, with no caching between reads.
		/// </summary>
		public string LowerErrorCheckShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.LowerErrorCheck);
			}
		}

		public string CorpusManagementShortcut
		{
			get
			{
				return FilterKeyboardShortcutsString(SysConfig.Instance.CorpusManagement);
			}
		}
		#endregion

		#region Shortcuts manipulation tool

		/// <summary>
		/// translate keyboard info which user pressed. make it easier to understand.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public string OrganizeSysKeyboardShortcuts(System.Windows.Forms.KeyEventArgs e)
		{
			string shortcut = string.Empty;
			StringBuilder sbShortcut = new StringBuilder();

			// Modifiers is a Keys flags value whose ToString lists every held modifier, e.g.
			// "Shift, Control" for Ctrl+Shift. It is appended once per held modifier, so
			// Ctrl+Shift+A gives "Shift, Control+Shift, Control+A", which TranslateSyskeyboardInfo
			// later collapses.
			if (e.Control)
			{
				sbShortcut.Append(e.Modifiers.ToString());
				sbShortcut.Append("+");
			}
			if (e.Shift)
			{
				sbShortcut.Append(e.Modifiers.ToString());
				sbShortcut.Append("+");
			}
			if (e.Alt)
			{
				sbShortcut.Append(e.Modifiers.ToString());
				sbShortcut.Append("+");
			}

			// KeyCode.ToString gives the Keys name, such as "D1" for the top-row 1 key or "F5".
			// The four OEM punctuation keys below are replaced by their characters instead of
			// names like "OemPeriod".
			string keycode = e.KeyCode.ToString();
			if (e.KeyCode == Keys.OemCloseBrackets)
			{
				keycode = "]";
			}
			else if (e.KeyCode == Keys.OemOpenBrackets)
			{
				keycode = "[";
			}
			else if (e.KeyCode == Keys.OemSemicolon)
			{
				keycode = ";";
			}
			else if (e.KeyCode == Keys.OemPeriod)
			{
				keycode = ".";
			}

			sbShortcut.Append(keycode);
			shortcut = sbShortcut.ToString();
			// The bare keycode is passed along so the rewrite can rebuild the shortcut without the
			// repeated modifier lists.
			shortcut = TranslateSyskeyboardInfo(shortcut, keycode);

			return shortcut;
		}

		/// <summary>
		/// Recognizes the doubled modifier text produced when two modifiers are held and replaces
		/// it with a fixed order, modifiers first and then the key. Only the Ctrl+Shift, Alt+Shift
		/// and Ctrl+Alt pairs are handled. A single modifier, or all three at once, leaves the
		/// string unchanged.
		/// </summary>
		private string TranslateSyskeyboardInfo(string keyboardKeysEasierUnderstand, string keycode)
		{
			string keyboardKeys = keyboardKeysEasierUnderstand;
			// Needs "Shift, Control+" twice in a row, then a character from [0-9|A-Z]; the first
			// letter of names such as A, D1 or F5 satisfies that. The F pattern is tested
			// alongside it, and either match is enough.
			bool isNumberOrAssociateWord = Regex.IsMatch(keyboardKeys, @"(Shift,\s*Control\+){2}([0-9|A-Z])");
			bool isFunctionsKey = Regex.IsMatch(keyboardKeys, @"(Shift,\s*Control\+){2}(F[1-9]?[0-2]?)");
			if (isNumberOrAssociateWord || isFunctionsKey)
			{
				keyboardKeys = "Control+Shift+" + keycode;
				return keyboardKeys;
			}

			// Tried only when both Ctrl+Shift patterns fail. Alt+Shift prints as "Shift, Alt"
			// because Shift has the lower Keys value.
			isNumberOrAssociateWord = Regex.IsMatch(keyboardKeysEasierUnderstand, @"(Shift,\s*Alt\+){2}([0-9|A-Z])");
			isFunctionsKey = Regex.IsMatch(keyboardKeysEasierUnderstand, @"(Shift,\s*Alt\+){2}(F[1-9]?[0-2]?)");
			if (isNumberOrAssociateWord || isFunctionsKey)
			{
				keyboardKeys = "Alt+Shift+" + keycode;
				return keyboardKeys;
			}

			// Control is below Alt in Keys, so Ctrl+Alt prints as "Control, Alt", and Ctrl+Alt+F2
			// becomes "Control+Alt+F2".
			isNumberOrAssociateWord = Regex.IsMatch(keyboardKeysEasierUnderstand, @"(Control,\s*Alt\+){2}([0-9|A-Z])");
			isFunctionsKey = Regex.IsMatch(keyboardKeysEasierUnderstand, @"(Control,\s*Alt\+){2}(F[1-9]?[0-2]?)");
			if (isNumberOrAssociateWord || isFunctionsKey)
			{
				keyboardKeys = "Control+Alt+" + keycode;
				return keyboardKeys;
			}

            // Reached with the built text unchanged, e.g. "Control+S" when a single modifier is
            // held.
            return keyboardKeys;
		}

		/// <summary>
		/// make keyboard more standard and convenient.
		/// </summary>
		/// <param name="shortcut"></param>
		/// <returns></returns>
		public string FilterKeyboardShortcutsString(string shortcut)
		{
            // Uppercasing first makes any casing of "ctrl", "shift" or "alt" hit the replacements
            // below, and leaves letter keys as capitals like the Keys names.
            shortcut = shortcut.ToUpper();
            
            // Order matters here. CTRL becomes Ctrl and then Control, so "ctrl", "Ctrl" and "CTRL"
            // all end as the Keys name "Control". Words not listed stay uppercase.
            shortcut = shortcut.Replace("CTRL", "Ctrl").Replace("SHIFT", "Shift")
                .Replace("ALT", "Alt").Replace("Ctrl", "Control").Replace("BACKSPACE", "Back")
                .Replace("DELETE", "Delete").Replace("INSERT", "Insert");
			// The \s* pattern removes every whitespace character, so "Control + Shift" becomes
			// "Control+Shift". After this, the \s* group in the next pattern always captures
			// nothing.
			shortcut = Regex.Replace(shortcut, @"\s*", "");
			// A digit right after + gets D in front, matching the Keys names for top-row digits:
			// "ctrl + shift + 1" ends as "Control+Shift+D1". Digits inside names such as F12 have
			// no + before them and are left alone.
			shortcut = Regex.Replace(shortcut, @"\+(\s*)(\d)", "+$1D$2");

			return shortcut;
		}

		#endregion
	}
}
