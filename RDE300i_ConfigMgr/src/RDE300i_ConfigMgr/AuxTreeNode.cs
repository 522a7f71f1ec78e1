using System.Collections.Generic;
using System.Drawing;

namespace RDE300i_ConfigMgr
{
    /// <summary>
    /// One device of the auxiliary-device tree. The sizes are those of the texts in the font the
    /// tree is painted with by default.
    /// </summary>
    class AuxTreeNode
    {
        private static Font font = new Font("Arial", 12, FontStyle.Regular);
        private static Graphics measure = Graphics.FromImage(new Bitmap(1, 1));

        internal List<List<AuxTreeNode>> children = new List<List<AuxTreeNode>>();
        internal ATONODEVICES nodeDevice;
        internal string nodeTitle { get; set; }
        internal string nodeInfo { get; set; }
        internal string nodeEvent { get; set; }
        internal int stateImageIndex { get; set; }

        internal Size nodeTitleSize { get { return textSize(nodeTitle); } }
        internal Size nodeInfoSize { get { return textSize(nodeInfo); } }
        internal Size nodeEventSize { get { return textSize(nodeEvent); } }

        public AuxTreeNode(ATONODEVICES device, string title, string info)
        {
            nodeDevice = device;
            nodeTitle = title;
            nodeInfo = info;
            nodeEvent = string.Empty;
        }

        private static Size textSize(string text)
        {
            return Size.Ceiling(measure.MeasureString(text, font));
        }
    }
}
