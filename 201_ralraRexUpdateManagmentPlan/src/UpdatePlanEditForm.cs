// Written for the build: the plan's edit form was missing from the first commit. It edits an
// UpdatePlan through the managers beside it: FileManager for the attached files, DrugstoresManager for
// the drugstores the plan goes to, StepsManager for the plan's steps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.CommonEx.UpdatePlan;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateManagmentPlan
{
    /// <summary>
    /// The controls only show state: attachments live in _fileManager.Attachments and the chosen
    /// drugstores in _contractors. The IBaseFormMethods members copy both between an UpdatePlan and
    /// the form.
    /// </summary>
    internal class UpdatePlanEditForm : BaseForm, IBaseFormMethods
    {
        private readonly TextBox tbName = new TextBox();
        private readonly TextBox tbDescription = new TextBox { Multiline = true, Height = 60 };
        private readonly TextBox tbVersion = new TextBox();
        private readonly DateTimePicker dtCritical = new DateTimePicker();
        private readonly ListBox lbFiles = new ListBox { Height = 100 };
        private readonly Label lDrugstores = new Label { AutoSize = true };
        private readonly Button bAddFiles = new Button { Text = "Добавить файлы", AutoSize = true };
        private readonly Button bRemoveFile = new Button { Text = "Удалить файл", AutoSize = true };
        private readonly Button bDrugstores = new Button { Text = "Аптеки...", AutoSize = true };
        private readonly Button bSteps = new Button { Text = "Шаги обновления", AutoSize = true };

        private readonly FileManager _fileManager = new FileManager();
        private readonly DrugstoresManager _drugstoresManager = new DrugstoresManager();
        /// <summary>
        /// Copied in from the plan and out to it, so the plan and the form never hold the same
        /// list.
        /// </summary>
        private List<Guid> _contractors = new List<Guid>();

        public UpdatePlanEditForm()
        {
            var panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            AddRow(panel, "Наименование", tbName);
            AddRow(panel, "Описание", tbDescription);
            AddRow(panel, "Версия", tbVersion);
            AddRow(panel, "Критическая дата", dtCritical);
            AddRow(panel, "Файлы", lbFiles);
            var fileButtons = new FlowLayoutPanel { AutoSize = true };
            fileButtons.Controls.AddRange(new Control[] { bAddFiles, bRemoveFile });
            AddRow(panel, string.Empty, fileButtons);
            var planButtons = new FlowLayoutPanel { AutoSize = true };
            planButtons.Controls.AddRange(new Control[] { bDrugstores, lDrugstores, bSteps });
            AddRow(panel, "Аптеки", planButtons);
            Controls.Add(panel);
            // Bringing the fill-docked panel to the front makes it dock last, so it takes only the
            // space left by any controls the base form has docked.
            panel.BringToFront();

            bAddFiles.Click += (sender, e) => _fileManager.ShowForm();
            bRemoveFile.Click += (sender, e) =>
            {
                var attachment = lbFiles.SelectedItem as UpdatePlanAttachment;
                if (attachment != null)
                    _fileManager.RemoveAttachment(attachment);
            };
            // Every add, remove or clear in the manager's collection refreshes the list, so the
            // buttons need no refresh of their own.
            _fileManager.Attachments.CollectionChanged += (sender, e) => ShowFiles();
            bDrugstores.Click += (sender, e) => _drugstoresManager.ShowForm(_contractors);
            _drugstoresManager.DrugstoresSelected += (sender, e) =>
            {
                // A selection replaces the whole list, and ShowDrugstores shows its count.
                _contractors = e.SelectedDrugstores.Select(d => d.ID_GLOBAL).ToList();
                ShowDrugstores();
            };
            // Uses the ID of the plan being edited, so EditObject must be an UpdatePlan by the
            // time Steps is clicked; each click makes a new manager and data service.
            bSteps.Click += (sender, e) =>
                new StepsManager(new DataService_BL()).ShowForm(((UpdatePlan)EditObject).ID_UPDATE_PLAN_GLOBAL);
        }

        private static void AddRow(TableLayoutPanel panel, string text, Control control)
        {
            panel.Controls.Add(new Label { Text = text, AutoSize = true });
            control.Width = 400;
            panel.Controls.Add(control);
        }

        private void ShowFiles()
        {
            lbFiles.Items.Clear();
            lbFiles.Items.AddRange(_fileManager.Attachments.ToArray());
        }

        private void ShowDrugstores()
        {
            lDrugstores.Text = string.Format("выбрано: {0}", _contractors.Count);
        }

        public string DocumentType
        {
            get { return "План обновления"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var plan = (UpdatePlan)editObject;
            tbName.Text = plan.NAME;
            tbDescription.Text = plan.DESCRIPTION;
            tbVersion.Text = plan.CURRENT_VERSION;
            // Setting a DateTimePicker outside MinDate..MaxDate throws, so such a date, like a
            // default DateTime in year 1, is skipped and the picker keeps its previous value.
            if (plan.CRITICAL_DATE >= dtCritical.MinDate && plan.CRITICAL_DATE <= dtCritical.MaxDate)
                dtCritical.Value = plan.CRITICAL_DATE;
            // Clearing before refilling through AddAttachment keeps only this plan's files, and
            // each change also refreshes the list through CollectionChanged.
            _fileManager.Attachments.Clear();
            foreach (var attachment in plan.Attachments)
                _fileManager.AddAttachment(attachment);
            _contractors = new List<Guid>(plan.Contractors);
            ShowFiles();
            ShowDrugstores();
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var plan = (UpdatePlan)editObject;
            plan.NAME = tbName.Text;
            plan.DESCRIPTION = tbDescription.Text;
            plan.CURRENT_VERSION = tbVersion.Text;
            // The picker's value is stored even when Object2Control skipped an out-of-range date,
            // so such a plan is saved with whatever the picker showed.
            plan.CRITICAL_DATE = dtCritical.Value;
            plan.Attachments = _fileManager.Attachments.ToList();
            plan.Contractors = new List<Guid>(_contractors);
        }

        public void SetControlsState(bool canModify)
        {
            // bSteps is not in this list and stays enabled when the plan cannot be modified.
            foreach (Control control in new Control[] { tbName, tbDescription, tbVersion, dtCritical, bAddFiles, bRemoveFile, bDrugstores })
                control.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            return true;
        }
    }
}
