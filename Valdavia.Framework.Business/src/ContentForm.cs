/*
 * Adds a top-docked panel1 with 10-pixel left and right padding to the inherited panContent, and
 * fills panel1 with parentPanel, where derived forms put their content.
 */
using System.Windows.Forms;

namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 内容窗体：带自定义标题栏的窗体基类；内容区顶部的panel1留出两侧边距，内容放在其中的parentPanel
    /// </summary>
    public class ContentForm : ImeForm
    {
        protected Panel panel1;
        protected Panel parentPanel;

        public ContentForm()
        {
            panel1 = new Panel();
            parentPanel = new Panel();
            panel1.Dock = DockStyle.Top;
            panel1.Padding = new Padding(10, 0, 10, 0);
            parentPanel.Dock = DockStyle.Fill;
            panel1.Controls.Add(parentPanel);
            panContent.Controls.Add(panel1);
        }
    }
}
