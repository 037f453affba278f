/*
 * Lets the user switch on or off the three steps of the transport task: import, export and
 * deleting outdated TOG. The check boxes map one to one onto IsImport, IsExport and IsDelete.
 * LoadSettings copies the flags in, and SaveSettings copies them back into the same settings
 * object. Any change of a box raises ControlDataChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.ReplicationTransportTask
{
    /// <summary>
    /// Редактор настроек задачи транспорта: какие шаги выполнять (импорт, экспорт, удаление
    /// устаревших TOG).
    /// </summary>
    public sealed class ReplicationTransportTaskEditor : UserControl, ITaskSettingsEditor
    {
        private readonly CheckBox cbImport = new CheckBox();
        private readonly CheckBox cbExport = new CheckBox();
        private readonly CheckBox cbDelete = new CheckBox();
        private ReplicationTransportSettings m_Settings;

        public ReplicationTransportTaskEditor()
        {
            cbImport.Text = "Импорт";
            cbExport.Text = "Экспорт";
            cbDelete.Text = "Удаление устаревших TOG";
            // Boxes are stacked 26 pixels apart from y 8, so after the loop top is 86 and the
            // control is 94 pixels high.
            int top = 8;
            foreach (CheckBox cb in new[] { cbImport, cbExport, cbDelete })
            {
                cb.Location = new Point(8, top);
                cb.AutoSize = true;
                // CheckedChanged fires only when the state actually changes, so LoadSettings
                // raises the event only for flags that differ from the boxes' current state.
                cb.CheckedChanged += (s, e) => OnControlDataChanged(EventArgs.Empty);
                Controls.Add(cb);
                top += 26;
            }
            Size = new Size(300, top + 8);
        }

        /// <summary>
        /// Загрузка настроек в редактор
        /// </summary>
        public void LoadSettings(ITaskSettings settings)
        {
            m_Settings = (ReplicationTransportSettings)settings;
            cbImport.Checked = m_Settings.IsImport;
            cbExport.Checked = m_Settings.IsExport;
            cbDelete.Checked = m_Settings.IsDelete;
        }

        /// <summary>
        /// Сохранение данных из элементов управления во внутренний объект настроек
        /// </summary>
        public void SaveSettings()
        {
            // LoadSettings must have been called first, since this writes into the object received
            // there.
            m_Settings.IsImport = cbImport.Checked;
            m_Settings.IsExport = cbExport.Checked;
            m_Settings.IsDelete = cbDelete.Checked;
        }

        /// <summary>
        /// Событие, генерируемое при изменении данных элемента управления
        /// </summary>
        public event EventHandler ControlDataChanged;

        private void OnControlDataChanged(EventArgs e)
        {
            if (ControlDataChanged != null)
                ControlDataChanged(this, e);
        }
    }
}
