// Stand-in for two more VSTO 3.0 namespaces that the Word add-in imports with "using" but takes
// nothing from (WordButtonEvent.cs, FrmPicWords.Highlighting.cs): one type each so that the imports resolve.
namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>Base of VSTO's designer ribbons; the add-in builds its ribbon from XML instead.</summary>
    public abstract class OfficeRibbon
    {
    }
}

namespace Microsoft.Office.Tools.Word.Controls
{
    /// <summary>VSTO's Word host controls live here; none is used.</summary>
    public class Button : System.Windows.Forms.Button
    {
    }
}
