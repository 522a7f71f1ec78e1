/*
 * Holds two shared colors as public static fields, which any code can reassign; the blue one
 * colors group box text.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.SymbolStore;

namespace Fenmelin.UI_Library
{
    public static class FenmelinColors
    {
        public static Color FenmelinBlue = Color.FromArgb(0, 20, 110);
        public static Color FenmelinOrange = Color.FromArgb(150, 67, 2);
    }
}
