using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace Fenmelin.UI_Library
{
    /// <summary>
    /// Listed in the designer toolbox so it can be dropped onto forms like a standard label.
    /// </summary>
    [ToolboxItem(typeof(ToolboxItem))]
    public sealed class SolrizoOrangeLabel : Label
    {
        /// <summary>Constructor. </summary>
        public SolrizoOrangeLabel() : base()
        {
            // Set in the constructor, so each instance starts orange and can still override it.
            this.ForeColor = FenmelinColors.FenmelinOrange;
        }
    }
}
