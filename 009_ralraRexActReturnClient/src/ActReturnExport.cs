using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ralraRex.ActReturn.BusinessObjects;
using ralraRex.ActReturn.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.ActReturn.Client
{
    /// <summary>
    /// Экспорт актов возврата поставщику (действие Export): список актов к выгрузке
    /// (ACT_RETURN_TO_CONTRACTOR_BL.ListForExport), ещё не выгруженные отмечены. Каждый отмеченный
    /// акт пишется в выбранный каталог файлом XML - ActReturnToContractor.ToXml под корнем XML, имя
    /// файла - номер акта, - и помечается выгруженным (SetExportedState).
    /// </summary>
    public class ActReturnExport : Form
    {
        private const string FolderSettingName = "ActReturnExportFolder";

        private readonly ACT_RETURN_TO_CONTRACTOR_BL _bl = new ACT_RETURN_TO_CONTRACTOR_BL();
        private readonly List<ActReturnToContractor> _acts = new List<ActReturnToContractor>();

        private ExportActGridControl gridActs;
        private Panel panelTop;
        private Panel panelBottom;
        private Label lFolder;
        private TextBox tbFolder;
        private Button bFolder;
        private Button bCheckAll;
        private Button bUncheckAll;
        private Button bExport;
        private Button bClose;

        public ActReturnExport()
        {
            InitializeComponent();
            gridActs.InnerGridControl.DataSource = _acts;
            tbFolder.Text = Utils.RegistryLoad(FolderSettingName);
        }

        /// <summary>
        /// Каталог, в который пишутся файлы актов.
        /// </summary>
        public string Folder
        {
            get { return tbFolder.Text; }
            set { tbFolder.Text = value; }
        }

        /// <summary>
        /// Добавляет акты в список; ещё не выгруженные отмечаются.
        /// </summary>
        public void AddActs(IEnumerable<ActReturnToContractor> acts)
        {
            foreach (ActReturnToContractor act in acts)
                gridActs.AddItem(act, act.IS_SEND != 1);
        }

        /// <summary>
        /// Выгружает отмеченные акты; возвращает их число.
        /// </summary>
        public int ExportChecked()
        {
            if (!Directory.Exists(Folder))
                throw new Exception("Укажите существующий каталог для экспорта");
            Utils.RegistrySave(FolderSettingName, Folder);

            int count = 0;
            for (int i = 0; i < _acts.Count; i++)
            {
                if (!gridActs.GetItemCheckState(i))
                    continue;
                ActReturnToContractor act = _acts[i];
                var doc = new XmlDocument();
                act.ToXml(doc, doc.AddNode("XML"));
                string name = Utils.ReplaceInvalidFileNameChars(act.MNEMOCODE, '_');
                doc.Save(Path.Combine(Folder, name + ".xml"));
                _bl.SetExportedState(act.ID_ACT_RETURN_TO_CONTRACTOR, true);
                act.IS_SEND = 1;
                gridActs.SetItemCheckState(i, false);
                count++;
            }
            return count;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                AddActs(_bl.ListForExport());
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
            }
        }

        private void bFolder_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = Folder;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Folder = dialog.SelectedPath;
            }
        }

        private void bExport_Click(object sender, EventArgs e)
        {
            try
            {
                Logger.ShowInfo("Экспортировано документов: {0}", ExportChecked());
            }
            catch (Exception ex)
            {
                Logger.ShowError(ex);
            }
        }

        private void InitializeComponent()
        {
            this.gridActs = new ExportActGridControl();
            this.panelTop = new Panel();
            this.panelBottom = new Panel();
            this.lFolder = new Label();
            this.tbFolder = new TextBox();
            this.bFolder = new Button();
            this.bCheckAll = new Button();
            this.bUncheckAll = new Button();
            this.bExport = new Button();
            this.bClose = new Button();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.lFolder);
            this.panelTop.Controls.Add(this.tbFolder);
            this.panelTop.Controls.Add(this.bFolder);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Height = 32;
            this.lFolder.AutoSize = true;
            this.lFolder.Location = new System.Drawing.Point(6, 9);
            this.lFolder.Text = "Каталог:";
            this.tbFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbFolder.Location = new System.Drawing.Point(62, 6);
            this.tbFolder.Size = new System.Drawing.Size(370, 20);
            this.bFolder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bFolder.Location = new System.Drawing.Point(438, 5);
            this.bFolder.Size = new System.Drawing.Size(28, 22);
            this.bFolder.Text = "...";
            this.bFolder.Click += new EventHandler(this.bFolder_Click);
            // 
            // gridActs
            // 
            this.gridActs.Dock = DockStyle.Fill;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.bCheckAll);
            this.panelBottom.Controls.Add(this.bUncheckAll);
            this.panelBottom.Controls.Add(this.bExport);
            this.panelBottom.Controls.Add(this.bClose);
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.Height = 36;
            this.bCheckAll.Location = new System.Drawing.Point(6, 6);
            this.bCheckAll.Size = new System.Drawing.Size(100, 24);
            this.bCheckAll.Text = "Отметить все";
            this.bCheckAll.Click += (s, e) => gridActs.SetItemsCheckState(true);
            this.bUncheckAll.Location = new System.Drawing.Point(112, 6);
            this.bUncheckAll.Size = new System.Drawing.Size(100, 24);
            this.bUncheckAll.Text = "Снять отметки";
            this.bUncheckAll.Click += (s, e) => gridActs.SetItemsCheckState(false);
            this.bExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bExport.Location = new System.Drawing.Point(290, 6);
            this.bExport.Size = new System.Drawing.Size(85, 24);
            this.bExport.Text = "Экспорт";
            this.bExport.Click += new EventHandler(this.bExport_Click);
            this.bClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.bClose.DialogResult = DialogResult.Cancel;
            this.bClose.Location = new System.Drawing.Point(381, 6);
            this.bClose.Size = new System.Drawing.Size(85, 24);
            this.bClose.Text = "Закрыть";
            // 
            // ActReturnExport
            // 
            this.CancelButton = this.bClose;
            this.ClientSize = new System.Drawing.Size(472, 300);
            this.Controls.Add(this.gridActs);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.MinimizeBox = false;
            this.Name = "ActReturnExport";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Экспорт актов возврата поставщику";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
