using System.Windows.Forms;

namespace RDE300i_ConfigMgr
{
    /// <summary>
    /// Panel of one tree node. Each paint raises TreePaint with the tree given to paintTree.
    /// </summary>
    class AuxTreePanel : Panel
    {
        public delegate void TreePaintEventHandler(object sender, TreeEventArgs e);
        public event TreePaintEventHandler TreePaint;
        private AuxTree tree;

        public AuxTreePanel()
        {
        }

        internal void paintTree(AuxTree tree)
        {
            this.tree = tree;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (tree != null)
                TreePaint?.Invoke(this, new TreeEventArgs(e.Graphics, e.ClipRectangle, tree));
        }
    }
}
