/*
 * Edits a Job in a dialog: name, schedule and active flag at the top, the job's tasks with a task
 * type picker on the left, and the selected task's settings editor filling the rest. The task list
 * drives the editor: each selection change saves the open editor into its task, disposes it and
 * builds one for the new selection through GetEditor. Adding and removing tasks changes the job at
 * once. Name, schedule and the active flag are written only on OK, after the open editor is saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.UpdateServer.Common.Tasks.ReportUpdateTask;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Редактирование задания: наименование, расписание, активность и задачи с их настройками.
    /// Правит переданное задание (список заданий даёт сюда копию и сохраняет её только по OK).
    /// </summary>
    public class frmTaskEdit : Form
    {
        private readonly RemoteControlHostClient _client;
        private readonly Job _job;
        private readonly TextBox tbName;
        private readonly TextBox tbSchedule;
        private readonly CheckBox chbActive;
        private readonly ListBox lbTasks;
        private readonly ComboBox cbTaskType;
        private readonly Button bAddTask;
        private readonly Button bRemoveTask;
        private readonly Panel pEditor;
        /// <summary>
        /// The editor of the task now shown; it is null when no task is shown, when editor creation
        /// failed or when the task was just removed. SaveEditor writes only through it.
        /// </summary>
        private ITaskSettingsEditor _editor;

        public frmTaskEdit(RemoteControlHostClient client, string caption, Job job)
        {
            _client = client;
            _job = job;

            var pTop = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, RowCount = 3, AutoSize = true };
            pTop.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            pTop.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            tbName = new TextBox { Name = "tbName", Dock = DockStyle.Fill };
            tbSchedule = new TextBox { Name = "tbSchedule", Dock = DockStyle.Fill };
            chbActive = new CheckBox { Name = "chbActive", Text = "Активно", AutoSize = true };
            pTop.Controls.Add(new Label { Text = "Наименование", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            pTop.Controls.Add(tbName, 1, 0);
            pTop.Controls.Add(new Label { Text = "Расписание", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            pTop.Controls.Add(tbSchedule, 1, 1);
            pTop.Controls.Add(chbActive, 1, 2);

            // DisplayMember makes the list show each task's DisplayName, while the items stay the
            // ITaskSettings objects being edited.
            lbTasks = new ListBox { Name = "lbTasks", Dock = DockStyle.Fill, DisplayMember = "DisplayName" };
            lbTasks.SelectedIndexChanged += lbTasks_SelectedIndexChanged;
            cbTaskType = new ComboBox { Name = "cbTaskType", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            bAddTask = new Button { Name = "bAddTask", Text = "Добавить задачу", Dock = DockStyle.Top };
            bRemoveTask = new Button { Name = "bRemoveTask", Text = "Удалить задачу", Dock = DockStyle.Bottom };
            bAddTask.Click += bAddTask_Click;
            bRemoveTask.Click += bRemoveTask_Click;
            var pTasks = new Panel { Dock = DockStyle.Left, Width = 220 };
            pTasks.Controls.Add(lbTasks);
            pTasks.Controls.Add(bAddTask);
            // With Top docking the last added control sits highest, so cbTaskType ends up above
            // bAddTask, bRemoveTask takes the bottom and the list fills the space between.
            pTasks.Controls.Add(cbTaskType);
            pTasks.Controls.Add(bRemoveTask);
            pEditor = new Panel { Name = "pEditor", Dock = DockStyle.Fill, Padding = new Padding(5), AutoScroll = true };

            var bOk = new Button { Text = "OK", Width = 80 };
            var bCancel = new Button { Text = "Отмена", Width = 80, DialogResult = DialogResult.Cancel };
            bOk.Click += bOk_Click;
            var pButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            pButtons.Controls.Add(bCancel);
            pButtons.Controls.Add(bOk);

            // pEditor fills what remains because it is added first: docking goes from the last
            // added control back, so the buttons, the top fields and the task panel claim their
            // edges before it.
            Controls.Add(pEditor);
            Controls.Add(pTasks);
            Controls.Add(pTop);
            Controls.Add(pButtons);
            AcceptButton = bOk;
            CancelButton = bCancel;
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = caption;

            tbName.Text = job.Name;
            tbSchedule.Text = job.Schedule;
            chbActive.Checked = job.IsActive;
            FillTaskTypes();
            FillTasks(null);
        }

        /// <summary>
        /// Типы задач, которые нашла программа в своей папке Tasks (TaskTypeCache).
        /// </summary>
        private void FillTaskTypes()
        {
            // Each type is instantiated once, only to read its display name. A type that fails is
            // logged and left out, while the rest are still offered.
            var types = TaskTypeCache.TaskSettingsTypes;
            if (types == null)
                return;
            foreach (var type in types)
            {
                try
                {
                    cbTaskType.Items.Add(new TaskTypeItem(type, JobStore.CreateTaskSettings(type).DisplayName));
                }
                catch (Exception ex)
                {
                    MetaData.Core.Logger.Error(string.Format("Тип задачи {0}: {1}", type.FullName, ex.Message));
                }
            }
            // With no usable type nothing is selected, and bAddTask_Click then returns without
            // adding a task.
            if (cbTaskType.Items.Count > 0)
                cbTaskType.SelectedIndex = 0;
        }

        private void FillTasks(ITaskSettings selected)
        {
            lbTasks.Items.Clear();
            foreach (var task in _job.Tasks)
                lbTasks.Items.Add(task);
            // Selecting an item raises SelectedIndexChanged, which opens the editor. An empty list
            // raises no such change, so the editor panel is cleared by calling ShowEditor(null)
            // directly.
            if (selected != null)
                lbTasks.SelectedItem = selected;
            else if (lbTasks.Items.Count > 0)
                lbTasks.SelectedIndex = 0;
            else
                ShowEditor(null);
            bRemoveTask.Enabled = lbTasks.Items.Count > 0;
        }

        /// <summary>
        /// Редактор настроек задачи. Поиск и отчёты правятся редакторами этой программы: их
        /// настройки (204) своего редактора не дают.
        /// </summary>
        public static ITaskSettingsEditor GetEditor(ITaskSettings settings)
        {
            if (settings is QueryUpdateTaskSettings)
                return new QueryUpdateTaskSettingsEditor();
            if (settings is ReportUpdateTaskSettings)
                return new ReportUpdateTaskSettingsEditor();
            // Any other settings type supplies its own editor, which need not be a Control.
            return settings.Editor;
        }

        private void ShowEditor(ITaskSettings settings)
        {
            // Saving first keeps the edits of the task being left before its editor control is
            // disposed.
            SaveEditor();
            foreach (Control control in pEditor.Controls)
                control.Dispose();
            pEditor.Controls.Clear();
            _editor = null;
            if (settings == null)
                return;
            settings.InitContext(_client.JobContext);
            try
            {
                _editor = GetEditor(settings);
            }
            catch (Exception ex)
            {
                // A failing editor leaves only its error text, and _editor stays null, so
                // switching away later saves nothing for this task.
                pEditor.Controls.Add(new Label { Text = ex.Message, AutoSize = true });
                return;
            }
            // An editor that is not a Control is still loaded but shows nothing in the panel.
            var editorControl = _editor as Control;
            if (editorControl != null)
            {
                editorControl.Dock = DockStyle.Top;
                pEditor.Controls.Add(editorControl);
            }
            _editor.LoadSettings(settings);
        }

        private void SaveEditor()
        {
            if (_editor != null)
                _editor.SaveSettings();
        }

        private void lbTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowEditor(lbTasks.SelectedItem as ITaskSettings);
        }

        private void bAddTask_Click(object sender, EventArgs e)
        {
            var item = cbTaskType.SelectedItem as TaskTypeItem;
            if (item == null)
                return;
            // The new task is added to the job at once, before OK, and then selected so its editor
            // opens.
            var task = JobStore.CreateTaskSettings(item.Type);
            _job.AddTask(task);
            FillTasks(task);
        }

        private void bRemoveTask_Click(object sender, EventArgs e)
        {
            var task = lbTasks.SelectedItem as ITaskSettings;
            if (task == null)
                return;
            // Редактор удаляемой задачи закрывается без сохранения.
            _editor = null;
            // Because _editor was cleared just above, the ShowEditor that FillTasks always reaches
            // saves nothing into the removed task.
            _job.RemoveTask(task);
            FillTasks(null);
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            try
            {
                // SaveEditor runs first so the open editor's values reach the job. Schedule is
                // assigned before Name and IsActive, so a rejected schedule leaves those two
                // unchanged.
                SaveEditor();
                // Неверное расписание бросает исключение: окно остаётся открытым.
                _job.Schedule = tbSchedule.Text;
                _job.Name = tbName.Text;
                _job.IsActive = chbActive.Checked;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Pairs a settings type with its display name: ToString supplies the combo text, and Type
        /// is what bAddTask_Click instantiates.
        /// </summary>
        private class TaskTypeItem
        {
            public readonly Type Type;
            private readonly string _displayName;

            public TaskTypeItem(Type type, string displayName)
            {
                Type = type;
                _displayName = displayName;
            }

            public override string ToString()
            {
                return _displayName;
            }
        }
    }
}
