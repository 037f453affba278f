/*
 * Dialog that imports a supplier's goods from an .xls workbook. The user types or browses for a
 * file and picks a supplier. The load handler checks both, then passes the path and supplier Id to
 * a new ExcelGoodsImporter. The dialog closes with OK only if that call returns without an
 * exception. Close only cancels, and there is no accept button, so Enter never starts an import.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;

namespace ralraRex.Dictionary.Client.ImportGoodsExcel
{
    /// <summary>
    /// Импорт товаров поставщика из файла Excel (.xls): выбор файла и поставщика, загрузка через
    /// ExcelGoodsImporter.
    /// </summary>
    public class FrmImportGoodsExcel : Form
    {
        private readonly TextBox tbFile = new TextBox();
        private readonly MetaPluginDictionarySelectControl seContractor = new MetaPluginDictionarySelectControl();

        public FrmImportGoodsExcel()
        {
            Text = "Импорт товаров из Excel";
            ClientSize = new Size(480, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            tbFile.Location = new Point(90, 12);
            tbFile.Size = new Size(350, 20);
            var bBrowse = new Button { Text = "...", Location = new Point(444, 11), Size = new Size(24, 22) };
            bBrowse.Click += bBrowse_Click;
            seContractor.PluginMnemocode = "CONTRACTOR";
            seContractor.UseEnterToOpenPlugin = true;
            seContractor.UseSpaceToOpenPlugin = true;
            seContractor.Location = new Point(90, 39);
            seContractor.Size = new Size(378, 20);
            var bLoad = new Button { Text = "Загрузить", Location = new Point(312, 68) };
            bLoad.Click += bLoad_Click;
            var bClose = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel, Location = new Point(393, 68) };
            Controls.Add(new Label { Text = "Файл:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Поставщик:", AutoSize = true, Location = new Point(12, 42) });
            Controls.Add(tbFile);
            Controls.Add(bBrowse);
            Controls.Add(seContractor);
            Controls.Add(bLoad);
            Controls.Add(bClose);
            CancelButton = bClose;
        }

        private void bBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens on the path already typed and offers only .xls files. Cancelling
            // leaves the text box unchanged.
            using (var dialog = new OpenFileDialog { Filter = "Книга Excel 97-2003 (*.xls)|*.xls", FileName = tbFile.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbFile.Text = dialog.FileName;
            }
        }

        private void bLoad_Click(object sender, EventArgs e)
        {
            // An empty or mistyped path fails here with the file-not-found message, before the
            // supplier is checked.
            if (!File.Exists(tbFile.Text))
            {
                MessageBox.Show(this, "Файл не найден.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An Id of 0 means no supplier is chosen.
            if (seContractor.Id == 0)
            {
                MessageBox.Show(this, "Не выбран поставщик.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // The wait cursor is set inside try so that finally restores it on every path,
                // including the error path that returns from catch.
                Cursor = Cursors.WaitCursor;
                new ExcelGoodsImporter().Load(tbFile.Text, seContractor.Id);
            }
            catch (Exception exc)
            {
                // An import error keeps the dialog open, so the user can change the file or
                // supplier and try again.
                MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
