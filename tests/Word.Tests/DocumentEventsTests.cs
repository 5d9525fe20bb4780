using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Valdavia.VstoAddIn.Vsto;
using WordHost;
using Xunit;
using WordDoc = Microsoft.Office.Interop.Word.Document;

namespace Word.Tests
{
    // Document events: each document has its own pane and config; a document with TCloud started is closed with
    // the add-in's own save prompt; saving keeps an imported MIF's state in <document>.mxdata.
    [Collection("Word")]
    public class DocumentEventsTests
    {
        private const string Mif = "<MIFFile 9.00>\n<TextFlow \n <TFTag `A'>\n <Para \n  <PgfTag `Body'>\n  <ParaLine \n   <String `Hello world.'>\n  > # end of ParaLine\n > # end of Para\n> # end of TextFlow\n";

        [Fact]
        public void EachDocumentHasItsPaneAndConfigAndClosesWithTheAddInsPromptSavingTheMifState()
        {
            HostSession s = TCloudSessions.Start("First document.\r");
            ThisAddIn addIn = (ThisAddIn)s.AddIn;
            try
            {
                TCloudSessions.StartTCloud(s);
                WordDoc a = s.Document;
                string other = Path.Combine(Path.GetTempPath(), "word-test-" + Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(other, "Second document.\r");
                WordDoc b = s.Open(other);
                Assert.NotSame(addIn.GetCurrentConfig(a), addIn.GetCurrentConfig(b));
                Assert.NotSame(addIn.GetCurrentLeftPnl(a), addIn.GetCurrentLeftPnl(b));
                Assert.False(s.IsEnabled("btn_ImportMif"));

                s.Application.RaiseWindowActivate(a);
                string mif = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mif");
                File.WriteAllText(mif, Mif);
                List<string> seen = new List<string>();
                TCloudSessions.OnTop(() => s.Click("btn_ImportMif"), f =>
                {
                    seen.Add(f.Text);
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = mif;
                    TCloudSessions.Labelled(f, "Open").PerformClick();
                });
                Assert.Equal(1, a.Tables.Count);
                TCloudSessions.OnTop(() => Assert.True(s.Application.CloseDocument(a, d => { throw new InvalidOperationException("Word asked"); })),
                    f => { seen.Add(f.Text); TCloudSessions.Labelled(f, "Yes").PerformClick(); });
                Assert.Equal(new[] { "Open", "系统提示" }, seen);
                Assert.Contains("Hello world.", File.ReadAllText(a.FullName));
                Assert.True(File.Exists(a.FullName + ".mxdata"));
                Assert.Equal(1, s.Application.Documents.Count);
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }

        [Fact]
        public void ThePromptsCancelKeepsTheDocumentOpenNoClosesWithoutSavingAndAPlainDocumentGetsWordsOwnPrompt()
        {
            HostSession s = TCloudSessions.Start("Kept.\r");
            ThisAddIn addIn = (ThisAddIn)s.AddIn;
            try
            {
                TCloudSessions.StartTCloud(s);
                WordDoc a = s.Document;
                a.Content.InsertAfter("Changed.");
                List<string> seen = new List<string>();
                Func<WordDoc, bool?> word = d => { seen.Add("Word"); return false; };
                TCloudSessions.OnTop(() => Assert.False(s.Application.CloseDocument(a, word)), f => { seen.Add("Cancel"); TCloudSessions.Labelled(f, "Cancel").PerformClick(); });
                Assert.NotNull(addIn.GetCurrentConfig(a));
                TCloudSessions.OnTop(() => Assert.True(s.Application.CloseDocument(a, word)), f => { seen.Add("No"); TCloudSessions.Labelled(f, "No").PerformClick(); });
                Assert.Equal("Kept.\r", File.ReadAllText(a.FullName));

                string other = Path.Combine(Path.GetTempPath(), "word-test-" + Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllText(other, "Plain.\r");
                WordDoc b = s.Open(other);
                b.Content.InsertAfter("Changed.");
                TCloudSessions.OnTop(() => Assert.True(s.Application.CloseDocument(b, word)), f => seen.Add(f.Text));
                Assert.Equal(new[] { "Cancel", "No", "Word" }, seen);
            }
            finally
            {
                TCloudSessions.End(s);
            }
        }
    }
}
