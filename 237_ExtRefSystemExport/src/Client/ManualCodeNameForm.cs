/*
 * Lets the user type reference-system codes by hand for one system and one dictionary type. Init
 * fills the grid with the stored codes. When the dialog is closed with OK, OnClosing rebuilds
 * Codes from the grid, and the caller reads Codes after ShowDialog returns. Only CODE and NAME are
 * filled in on the new objects; every other field keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ExtRefSystemExport.BusinessObjects;
using ExtRefSystemExport.Server;

namespace ExtRefSystemExport.Client
{
    /// <summary>
    /// Ручной ввод кодов справочной системы для одного справочника: таблица код - наименование,
    /// заполненная сохранёнными кодами. Codes - полный набор для замены сохранённого.
    /// </summary>
    public class ManualCodeNameForm : Form
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, AllowUserToDeleteRows = true };
        private readonly List<EXT_REF_SYSTEM_CODES> codes = new List<EXT_REF_SYSTEM_CODES>();

        public ManualCodeNameForm()
        {
            Width = 500;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            grid.Columns.Add("CODE", "Код");
            grid.Columns.Add("NAME", "Наименование");
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Button bOk = new Button { Text = "Сохранить", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(bOk);
        }

        public List<EXT_REF_SYSTEM_CODES> Codes
        {
            get { return codes; }
        }

        public void Init(Guid idExtRefSystem, DictType type)
        {
            Text = string.Format("Коды справочника {0}", new DictTypeDescription(type));
            // The grid is cleared first, so calling Init again does not append to the rows already
            // shown.
            grid.Rows.Clear();
            foreach (EXT_REF_SYSTEM_CODES code in new EXT_REF_SYSTEM_CODES_BL().GetList(idExtRefSystem, type))
                grid.Rows.Add(code.CODE, code.NAME);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Codes is rebuilt only on an OK close. Any other close leaves it as it was, which
                // is empty if the form never closed with OK.
                codes.Clear();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // The blank placeholder row at the bottom of the grid is skipped.
                    if (row.IsNewRow)
                        continue;
                    string code = Convert.ToString(row.Cells[0].Value);
                    // Convert.ToString turns an empty cell into an empty string. A row with a
                    // blank code is therefore dropped even when it has a name, while duplicate
                    // codes are all kept.
                    if (string.IsNullOrEmpty(code))
                        continue;
                    codes.Add(new EXT_REF_SYSTEM_CODES { CODE = code, NAME = Convert.ToString(row.Cells[1].Value) });
                }
            }
            base.OnClosing(e);
        }
    }
}
