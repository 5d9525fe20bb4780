/*
 * Tests starting TCloud on a document and its options dialog. The first test shows that starting
 * writes the pair and industry into a .ini beside the document, creates the local database,
 * enables the options button and shows the pane, and that a second press stops all this. The next
 * test saves chosen options into the document config, its .ini and SysConfig.ini. Another answers
 * the dialog step by step to check what it refuses. The last uses a .docx, whose options live in
 * its custom properties and are reused without asking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Framework.Tests;
using Valdavia.Framework.Utility;
using Microsoft.Office.Core;
using Valdavia.Framework.Business;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;

namespace Word.Tests
{
    // 启动TCloud and 选项设置 from the start: the document's options read or written, engines loaded, pane and buttons.
    [Collection("Word")]
    public class StartTests
    {
        [Fact]
        public void StartTCloudWritesTheOptionsLoadsTheEnginesShowsThePaneAndPressingAgainStops()
        {
            HostSession s = TCloudSessions.Start("The quick brown fox jumps over the lazy dog.\r");
            try
            {
                // The options button stays disabled until TCloud runs.
                Assert.False(s.IsEnabled("btn_SetOption"));
                TCloudSessions.StartTCloud(s);
                Assert.True(s.IsPressed("btn_TransAssistant"));
                Assert.True(s.IsEnabled("btn_SetOption"));
                Assert.True(s.Panes[0].Visible);
                IniFile ini = new IniFile(s.Document.FullName + ".ini");
                // The defaults chosen by StartTCloud are 1033 to 2052 with industry 4. Each key is
                // read with the file's own path as its section name.
                Assert.Equal("1033 2052 4", ini.IniReadValue(s.Document.FullName + ".ini", "SrcLanID") + " " + ini.IniReadValue(s.Document.FullName + ".ini", "TarLanID") + " " + ini.IniReadValue(s.Document.FullName + ".ini", "HangYeID"));
                Assert.True(File.Exists(Path.Combine(WordSessions.Folder, "Data", "wstdb.db3")));
                // Adding a term succeeds only if the term engine is loaded on the new database.
                Assert.True(Translate.myWattUnicode.AddTerm("lazy dog", "懒狗", "4", "TCAT_Single_Project", "u"));

                s.Click("btn_TransAssistant");
                Assert.False(s.IsPressed("btn_TransAssistant"));
                Assert.False(s.IsEnabled("btn_SetOption"));
                Assert.False(s.Panes[0].Visible);
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }

        [Fact]
        public void SetOptionSavesThePairIndustryModeAndMatchRate()
        {
            HostSession s = TCloudSessions.Start("The quick brown fox jumps over the lazy dog.\r");
            using (TCloudSessions.KeepSysConfig())
            try
            {
                TCloudSessions.StartTCloud(s);
                Dialogs.Answer(() => s.Click("btn_SetOption"), f =>
                {
                    TCloudSessions.Combo(f, "cmbSourceLanguageId").SelectedValue = "2052";
                    TCloudSessions.Combo(f, "cmbTargetLanguageId").SelectedValue = "1033";
                    TCloudSessions.Combo(f, "cbxIndustry").Text = "法律";
                    ((RadioButton)f.Controls.Find("rbParaTran", true)[0]).Checked = true;
                    ((RadioButton)f.Controls.Find("raUseLocal", true)[0]).Checked = true;
                    ((NumericUpDown)f.Controls.Find("numUDMatchRate", true)[0]).Value = 85;
                    // Dialogs.Named gives back the save button, which the answer presses after the
                    // fields have been set.
                    return Dialogs.Named("btnSaveOption")(f);
                });
                DocumentConfig config = ((ThisAddIn)s.AddIn).GetCurrentConfig(s.Document);
                // The pair is swapped to 2052 → 1033, 法律 carries industry id 5, paragraph mode
                // reads as wdParagraph, and the match rate is 85. Choosing local use gives
                // TUseTranslate.TransT.
                Assert.Equal("2052 1033 5 法律 wdParagraph 85", string.Join(" ", config.SrcLanID, config.TarLanID, config.HangYeID, config.HangYeName, config.TransMode, config.MatchRate));
                Assert.Equal(TUseTranslate.TransT, config.UseTranslate);
                string docIni = s.Document.FullName + ".ini";
                Assert.Equal("2052 1033 5", string.Join(" ", new[] { "SrcLanID", "TarLanID", "HangYeID" }.Select(k => new IniFile(docIni).IniReadValue(docIni, k))));
                IniFile sys = new IniFile(Path.Combine(WordSessions.Folder, "SysConfig.ini"));
                // SysConfig.ini keeps the translation mode as the number 4, the value of
                // wdParagraph in Word's WdUnits, together with the match rate.
                Assert.Equal("4 85", sys.IniReadValue("WordOptions", "TransMode") + " " + sys.IniReadValue("WordOptions", "MatchRate"));
                // The pane's label shows the new pair with an arrow.
                Assert.Equal("简体中文 → English", PaneLanguages(s));
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }

        [Fact]
        public void OptionsRefuseAPairOfOneLanguageAndCannotBeClosedUnsaved()
        {
            HostSession s = TCloudSessions.Start("Text.\r");
            try
            {
                // step counts how many times the options form has been shown. Every other window
                // is recorded in seen as the step and its title, then dismissed with OK.
                int step = 0;
                List<string> seen = new List<string>();
                TCloudSessions.OnTop(() => s.Click("btn_TransAssistant"), f =>
                {
                    if (f.GetType() != typeof(FormSetOption))
                    {
                        seen.Add(step + " " + f.Text);
                        TCloudSessions.Labelled(f, "OK").PerformClick();
                        return;
                    }
                    step++;
                    // The first save is refused: the target is set to 1033, the same as the
                    // source. The second showing is closed without saving and refused too. Only
                    // the third showing, with target 2052, is accepted.
                    if (step == 1)
                    {
                        TCloudSessions.Combo(f, "cmbTargetLanguageId").SelectedValue = "1033";
                        TCloudSessions.Combo(f, "cbxIndustry").Text = "通用";
                        Dialogs.Named("btnSaveOption")(f).PerformClick();
                    }
                    else if (step == 2)
                        f.Close();
                    else
                    {
                        TCloudSessions.Combo(f, "cmbTargetLanguageId").SelectedValue = "2052";
                        Dialogs.Named("btnSaveOption")(f).PerformClick();
                    }
                });
                Assert.Equal(new[] { "1 系统提示", "2 系统提示" }, seen);
                DocumentConfig config = ((ThisAddIn)s.AddIn).GetCurrentConfig(s.Document);
                // The industry 通用 chosen at step 1 stays (id 1), although the accepted save set
                // only the target.
                Assert.Equal("1033 2052 1", config.SrcLanID + " " + config.TarLanID + " " + config.HangYeID);
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }

        [Fact]
        public void AWordDocumentKeepsItsOptionsInItsPropertiesAndStartsWithThemWithoutAsking()
        {
            // A unique temporary name keeps runs from reusing an earlier file.
            string doc = Path.Combine(Path.GetTempPath(), "word-test-" + Guid.NewGuid().ToString("N") + ".docx");
            File.WriteAllText(doc, "Text.\r");
            HostSession s = TCloudSessions.Open(doc);
            try
            {
                TCloudSessions.StartTCloud(s, "法律");
                DocumentProperties props = (DocumentProperties)s.Document.CustomDocumentProperties;
                // A .docx keeps its options in custom document properties under a flag. This
                // leaves the document unsaved and writes no .ini beside it.
                Assert.Equal("Valdavia_TCAT20_Word 1033 2052 5", string.Join(" ", new[] { "ValdaviaFlag", "SrcLanID", "TarLanID", "HangYeID" }.Select(n => props[n].Value)));
                Assert.False(s.Document.Saved);
                Assert.False(File.Exists(doc + ".ini"));
                // Saving stores the properties so that reopening can find them.
                s.Document.Save();
            }
            finally
            {
                TCloudSessions.End(s);
            }
            s = TCloudSessions.Open(doc);
            try
            {
                List<string> seen = new List<string>();
                // On reopening, starting TCloud shows no window at all and takes the saved pair
                // and industry.
                TCloudSessions.OnTop(() => s.Click("btn_TransAssistant"), f => { seen.Add(f.Text); f.Close(); });
                Assert.Empty(seen);
                Assert.True(s.IsPressed("btn_TransAssistant"));
                Assert.Equal("5 法律", ((ThisAddIn)s.AddIn).GetCurrentConfig(s.Document).HangYeID + " " + ((ThisAddIn)s.AddIn).GetCurrentConfig(s.Document).HangYeName);
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }

        private static string PaneLanguages(HostSession s)
        {
            // The pane label holding an arrow shows the language pair, for example 简体中文 → English.
            return ((ThisAddIn)s.AddIn).GetCurrentLeftPnl(s.Document).Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Label>()).First(l => l.Text.Contains("→")).Text;
        }
    }
}
