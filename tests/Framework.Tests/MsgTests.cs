using System.Linq;
using System.Windows.Forms;
using Valdavia.Framework.Business;
using Xunit;

namespace Framework.Tests
{
    // Msg and FrmMsg as the add-ins ask the user: the dialog is shown modally and one of its buttons pressed; the caller
    // gets the DialogResult it tests for (Yes/No from FrmMsg, OK or Yes/No from the system box of a question type).
    [Collection("Dialogs")]
    public class MsgTests
    {
        private static Button Labelled(Form box, string text)
        {
            // Ampersands are dropped so a mnemonic marker in a button's text does not break the
            // match.
            return box.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == text);
        }

        [Fact]
        public void FrmMsgConfirmGivesYesAndCloseGivesNo()
        {
            Form seen = null;
            Assert.Equal(DialogResult.Yes, Dialogs.Answer(() => Msg.ShowMsgBox("警告", "导入时将会清空所有表格并删除之前数据!是否确定导入?", MsgType.YesOrNo),
                Dialogs.Named("btnConfirm"), f => seen = f));
            Assert.Equal("导入时将会清空所有表格并删除之前数据!是否确定导入?", Dialogs.Text(seen, "txtDetailMsg"));
            // btnClose answers No.
            Assert.Equal(DialogResult.No, Dialogs.Answer(() => Msg.ShowMsgBox("警告", "是否确定导入?", MsgType.YesOrNo), Dialogs.Named("btnClose")));

            Assert.Equal(DialogResult.Yes, Dialogs.Answer(() => Msg.ShowMsgBox("提示", "语料提交完成！", MsgType.Information), Dialogs.Named("btnConfirm"), f => seen = f));
            Assert.Equal("提示消息", seen.Text);
            bool closeShown = true;
            // The one-argument form hides btnClose, so Confirm is the only way out and still gives
            // Yes.
            Assert.Equal(DialogResult.Yes, Dialogs.Answer(() => Msg.ShowMsgBox("导出成功!"), Dialogs.Named("btnConfirm"),
                f => closeShown = Dialogs.Named("btnClose")(f).Visible));
            Assert.False(closeShown);
        }

        [Fact]
        public void SystemBoxOfAQuestionTypeAsksAndOfAnInfoTypeOnlyTells()
        {
            Assert.Equal(DialogResult.OK, Dialogs.Answer(() => Msg.ShowMsgBoxBySys("系统提示", "是否从文档的开头继续搜索？", MsgType.QUESTION), b => Labelled(b, "OK")));
            Assert.Equal(DialogResult.Cancel, Dialogs.Answer(() => Msg.ShowMsgBoxBySys("系统提示", "是否从文档的开头继续搜索？", MsgType.QUESTION), b => Labelled(b, "Cancel")));
            // No on a YesNoCancel box comes back as No.
            Assert.Equal(DialogResult.No, Dialogs.Answer(() => Msg.ShowMsgBoxBySys("系统提示", "是否保存对文档的更改", MsgType.YesNoCancel, false), b => Labelled(b, "No")));

            string[] buttons = null;
            Assert.Equal(DialogResult.OK, Dialogs.Answer(() => Msg.ShowMsgBoxBySys("系统提示", "语料提交完成！", MsgType.Information), b => Labelled(b, "OK"),
                b => buttons = b.Controls.OfType<Button>().Select(x => x.Text).ToArray()));
            // An Information box shows only OK.
            Assert.Equal(new[] { "OK" }, buttons);
        }
    }
}
