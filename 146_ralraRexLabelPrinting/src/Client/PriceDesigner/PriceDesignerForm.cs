using System;
using System.IO;
using System.Windows.Forms;
using ralraRex.LabelPrinting.BusinessObjects;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// The price-label designer window: the template designer for the fields of a label row, with
    /// new, open, save and save-as; closing asks before dropping unsaved changes.
    /// </summary>
    public class PriceDesignerForm : Form
    {
        private readonly TemplateDesignerControl designer = new TemplateDesignerControl();
        private readonly OpenFileDialog openFileDialog = new OpenFileDialog { Filter = "Шаблоны (*.xml)|*.xml|Все файлы (*.*)|*.*" };

        public PriceDesignerForm()
        {
            Text = "Дизайнер ценников";
            WindowState = FormWindowState.Maximized;
            designer.Dock = DockStyle.Fill;
            designer.Init(typeof(LABEL_PRINT_ITEM));
            designer.FileNameChanged += (s, e) => Text = "Дизайнер ценников " + designer.FileName;
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("Файл");
            file.DropDownItems.Add("Новый", null, (s, e) => { if (ConfirmDrop()) designer.New(); });
            file.DropDownItems.Add("Открыть...", null, (s, e) => Open());
            file.DropDownItems.Add("Сохранить", null, (s, e) => { if (string.IsNullOrEmpty(designer.FileName)) designer.SaveAs(); else designer.Save(); });
            file.DropDownItems.Add("Сохранить как...", null, (s, e) => designer.SaveAs());
            menu.Items.Add(file);
            Controls.Add(designer);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private void Open()
        {
            if (!ConfirmDrop() || openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            designer.OpenXml(File.ReadAllText(openFileDialog.FileName, designer.Encoding));
            designer.FileName = openFileDialog.FileName;
        }

        private bool ConfirmDrop()
        {
            return !designer.IsModified ||
                   MessageBox.Show("Шаблон изменен. Продолжить без сохранения?", "Внимание!!!", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!ConfirmDrop())
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
