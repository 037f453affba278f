using System;
using System.Windows.Forms;

namespace ralraRex.Designer
{
    /// <summary>
    /// Главное окно дизайнера: окно программы, в котором открывается дерево объектов (MainTree)
    /// </summary>
    public class MainForm : Form
    {
        public MainForm()
        {
            Text = "Дизайнер";
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            MainTree tree = new MainTree();
            tree.MdiParent = this;
            tree.Show();
        }
    }
}
