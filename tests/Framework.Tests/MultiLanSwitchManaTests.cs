using System;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Xunit;

namespace Framework.Tests
{
    // The UI-text lookup: MultiLanSwitchMana reads tbMain/tbLanguages of the database its ConnectionString names when
    // LanID is set; a text missing there is machine-translated from 2052, except when the language is 2052 itself.
    [Collection("Dialogs")]
    public class MultiLanSwitchManaTests : IDisposable
    {
        /// <summary>
        /// A unique folder per instance keeps runs from sharing lan.db3; Dispose deletes it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "MultiLanTests" + Guid.NewGuid().ToString("N"));

        public MultiLanSwitchManaTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void LooksUpTheStoredTextAndFallsBackToMachineTranslation()
        {
            SQLiteHelperCls db = new SQLiteHelperCls();
            db.connectionString = "Data Source=" + Path.Combine(dir, "lan.db3");
            db.ExecuteSql("create table tbMain(MainId integer primary key, MainLanguage text)");
            db.ExecuteSql("create table tbLanguages(MainID integer, LanID text, LangText text)");
            // The second key holds real line breaks and its text literal backslash escapes; the
            // lookup passes literal escapes and gets real line breaks back.
            string[][] rows = { new[] { "关闭", "1033", "Close" }, new[] { "第一行\r\n第二行", "1033", @"Line one\r\nLine two" }, new[] { "确认", "1041", "確認" } };
            for (int i = 0; i < rows.Length; i++)
            {
                db.ExecuteSql("insert into tbMain(MainId, MainLanguage) values(@id, @main)", new SQLiteParameter("@id", i + 1), new SQLiteParameter("@main", rows[i][0]));
                db.ExecuteSql("insert into tbLanguages(MainID, LanID, LangText) values(@id, @lan, @text)",
                    new SQLiteParameter("@id", i + 1), new SQLiteParameter("@lan", rows[i][1]), new SQLiteParameter("@text", rows[i][2]));
            }

            MultiLanSwitchMana.Instance.ConnectionString = "Data Source=" + Path.Combine(dir, "lan.db3").Replace('/', '\\');
            try
            {
                MultiLanSwitchMana.LanID = 1033;
                // Surrounding spaces are kept around the translation: " 关闭 " gives " Close ".
                Assert.Equal(" Close ", MultiLanSwitchMana.GetALanguageText(" 关闭 "));
                Assert.Equal("Line one\r\nLine two", MultiLanSwitchMana.GetALanguageText(@"第一行\r\n第二行"));
                // Absent from tbMain, so the text is machine-translated.
                Assert.Equal("term base", MultiLanSwitchMana.GetALanguageText("术语库"));
                // 确认 has only a 1041 row, and for 1033 it comes back unchanged.
                Assert.Equal("确认", MultiLanSwitchMana.GetALanguageText("确认"));

                // A combo box filled after its form was registered keeps its items, and the controls after it are switched.
                Form form = new Form { Name = "LateItemsForm" };
                ComboBox combo = new ComboBox();
                Label label = new Label { Text = "关闭" };
                form.Controls.Add(combo);
                form.Controls.Add(label);
                // Registered while the combo box is still empty; the items are added afterwards.
                MultiLanSwitchMana.RegistryInstance(form);
                combo.Items.Add("确认");
                MultiLanSwitchMana.RefreshLanguage();
                MultiLanSwitchMana.UnRegistryInstance(form);
                Assert.Equal("确认", combo.Items[0]);
                Assert.Equal("Close", label.Text);
            }
            finally
            {
                // LanID is static, so it is put back to 2052 even on failure, or later tests would
                // see 1033.
                MultiLanSwitchMana.LanID = 2052;
            }
            Assert.Equal("关闭", MultiLanSwitchMana.GetALanguageText("关闭"));
            // At 2052 no machine translation happens: the text comes back as given.
            Assert.Equal("术语库", MultiLanSwitchMana.GetALanguageText("术语库"));
        }
    }
}
