/*
 * Shows the list of scales in a read-only grid and offers toolbar actions to add, edit, delete and
 * test the connection to them. Each action takes the object behind the grid's current row, passes
 * it to the business-layer object bl to save or delete, and then either fetches the whole list
 * again (add, delete) or only repaints the current row (edit, connection check). Save and delete
 * errors appear in a dialog, while connection results go into the object's Status and into log
 * messages. The constructor loads nothing; ReloadData fills the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Scales.Model;
using ralraRex.CommonEx;
using ralraRex.Scales.BL;
using ralraRex.Scales.Driver;

namespace ralraRex.Scales.UI
{
    public partial class ScalesControl : CaptionPanelControl
    {
        /// <summary>
        /// Created with each control instance, using the shared server connection string read when
        /// the field is initialized.
        /// </summary>
        private ralraRex.Scales.BL.ScalesBL bl = new ralraRex.Scales.BL.ScalesBL(MultiServerBL.ServerConnectionString);

        public ScalesControl()
        {
            InitializeComponent();
            // The designer columns bind through DataPropertyName, so turning off auto-generation
            // stops the grid from adding an extra column for every property of Model.Scales.
            dataGridViewScales.AutoGenerateColumns = false;
        }

        protected override void AddToolbarControls(ToolStrip toolStrip)
        {
            // Clearing first keeps a repeated build of the toolbar from duplicating its buttons.
            toolStrip.Items.Clear();
            toolStrip.Items.Add("Добавить", imageList.Images["add"], ScalesAdd)
                .ToolTipText = "Добавление новых весов в список";
            toolStrip.Items.Add("Редактировать", imageList.Images["edit"], ScalesEdit)
                .ToolTipText = "Редактирование параметров выбранных весов";
            toolStrip.Items.Add("Удалить", imageList.Images["delete"], ScalesDelete)
                .ToolTipText = "Удаление выбранных весов из списка";
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add("Проверить", imageList.Images["check_connection"], ScalesCheckConnection)
                .ToolTipText = "Проверка связи с выбранными весами";
        }

        private void ScalesAdd(object sender, EventArgs e)
        {
            Model.Scales scales = ScalesEditForm.CreateScales();
            // A null result from the create form skips saving altogether.
            if (scales != null)
            {
                try
                {
                    bl.SaveScales(scales);
                    // The new record is not in the current binding list, so the full list is
                    // fetched again rather than repainting a row.
                    ReloadData();
                }
                catch (Exception ex)
                {
                    ShowError("Добавление весов",
                        String.Format(
                            "Ошибка при добавлении весов: {0}{1}{2}",
                            ex.Message, Environment.NewLine, ex.StackTrace));
                }
            }
        }

        private void ScalesEdit(object sender, EventArgs e)
        {
            Model.Scales scales = SelectedScales;
            // The same instance passed to the form is the one saved, so the form's changes must be
            // made on it; a null result means nothing is saved.
            if (scales != null && ScalesEditForm.EditScales(scales) != null)
            {
                try
                {
                    bl.SaveScales(scales);
                    RefreshCurrentRow();
                }
                catch (Exception ex)
                {
                    ShowError("Редактирование весов",
                        String.Format(
                            "Ошибка при редактировании весов: {0}{1}{2}",
                            ex.Message, Environment.NewLine, ex.StackTrace));
                }
            }
        }

        private void ScalesDelete(object sender, EventArgs e)
        {
            Model.Scales scales = SelectedScales;
            // Rows without an IdScales cannot be deleted by key and are ignored; of the three
            // buttons, only Yes deletes.
            if (scales != null && scales.IdScales != null &&
                MessageBox.Show("Удалить выбранные весы?", "Удаление весов",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    bl.DeleteScales(scales.IdScales.Value);
                    ReloadData();
                }
                catch (Exception ex)
                {
                    ShowError("Удаление весов",
                        String.Format(
                            "Ошибка при удалении весов: {0}{1}{2}",
                            ex.Message, Environment.NewLine, ex.StackTrace));
                }
            }
        }

        private void ScalesCheckConnection(object sender, EventArgs e)
        {
            Model.Scales scales = SelectedScales;
            if (scales != null)
            {
                OnLogMessage(String.Format("Проверка связи с весами '{0}'", scales));
                try
                {

                    ShtrihScalesDriver driver = new ShtrihScalesDriver();
                    // Success is signalled only by this call returning without an exception.
                    driver.TestConnection(scales.IPAddress.ToString(), scales.Pwd);
                    scales.Status = "OK";
                    OnLogMessage("Связь с весами успешно установлена");
                }
                catch (TypeInitializationException)
                {
                    // Raised when the driver type cannot initialize, so it is reported as a driver
                    // problem instead of showing its raw message.
                    scales.Status = "Проблема с драйвером весов";
                    OnLogMessage("Не удалось установить связь с весами - на компьютере не установлен драйвер весов или версия установленного драйвера неправильная (требуемая версия 4.5).");
                }
                catch (Exception ex)
                {
                    scales.Status = ex.Message;
                    OnLogMessage(String.Format("Ошибка при проверке связи с весами: {0}", ex.Message));
                }
                finally
                {
                    // Runs in every outcome so that the Status set above is drawn in the grid.
                    RefreshCurrentRow();
                }
            }
        }

        public void ReloadData()
        {
            // The list is wrapped so that grid columns can be sorted.
            dataGridViewScales.DataSource = new SortableBindingList<Model.Scales>(bl.GetScales());
        }

        private void RefreshCurrentRow()
        {
            DataGridViewRow row = dataGridViewScales.CurrentRow;
            if (row != null)
            {
                // Only redraws the row from its bound object; nothing is read from the database
                // again.
                dataGridViewScales.InvalidateRow(row.Index);
            }
        }

        private Model.Scales SelectedScales
        {
            get
            {
                DataGridViewRow row = dataGridViewScales.CurrentRow;
                // Null when there is no current row or when its bound item is not a Model.Scales.
                return row == null ? null : row.DataBoundItem as Model.Scales;
            }
        }

        internal IEnumerable<Model.Scales> Scales()
        {
            // Null when the grid has no data source of this type, for example before ReloadData
            // has been called.
            return dataGridViewScales.DataSource as IEnumerable<Model.Scales>;
        }

        private void dataGridViewScales_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The clicked cell is ignored; editing acts on the grid's current row.
            ScalesEdit(sender, EventArgs.Empty);
        }
    }
}
