/*
 * Dialog for picking a group from a catalog tree. Initialize hands a DataTable to the tree
 * control. CatalogItem reads the CatalogItem stored in the selected node's Tag. Double-clicking a
 * node and the OK button both call Confirm, which closes with OK only when a group is selected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client
{
    /// <summary>
    /// Форма выбора группы в дереве каталога: строки таблицы (идентификатор, родитель,
    /// название) показываются деревом, выбранный узел - CatalogItem.
    /// </summary>
    public class SelectCatalog : Form
    {
        public CatalogTreeControl ucCatalogTree1;
        public UCButtonsPanel ucButtonsPanel;

        public SelectCatalog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Выбранная группа; null - ничего не выбрано.
        /// </summary>
        public CatalogItem CatalogItem
        {
            get
            {
                TreeNode node = ucCatalogTree1.TreeView.SelectedNode;
                // A node whose Tag is not a CatalogItem also gives null.
                return node == null ? null : node.Tag as CatalogItem;
            }
        }

        /// <summary>
        /// Строит дерево из таблицы групп и раскрывает его.
        /// </summary>
        public void Initialize(DataTable table)
        {
            ucCatalogTree1.Initialize(table, true);
        }

        private void Confirm()
        {
            // Без выбранной группы форма не закрывается.
            if (CatalogItem == null)
                return;
            // DialogResult is set before Close so the caller sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Both double-click and the OK button go through Confirm, so neither can close the dialog
        /// with OK when nothing is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.ucCatalogTree1 = new CatalogTreeControl();
            this.ucButtonsPanel = new UCButtonsPanel();
            this.SuspendLayout();
            // 
            // ucCatalogTree1
            // 
            this.ucCatalogTree1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ucCatalogTree1.Location = new System.Drawing.Point(2, 2);
            this.ucCatalogTree1.Name = "ucCatalogTree1";
            this.ucCatalogTree1.Size = new System.Drawing.Size(348, 342);
            this.ucCatalogTree1.TabIndex = 0;
            this.ucCatalogTree1.TreeView.NodeMouseDoubleClick += (sender, e) => Confirm();
            // 
            // ucButtonsPanel
            // 
            this.ucButtonsPanel.Dock = DockStyle.Bottom;
            this.ucButtonsPanel.Name = "ucButtonsPanel";
            this.ucButtonsPanel.TabIndex = 1;
            this.ucButtonsPanel.ButtonOkClick += (sender, e) => Confirm();
            // 
            // SelectCatalog
            // 
            this.AcceptButton = this.ucButtonsPanel.ButtonOk;
            this.CancelButton = this.ucButtonsPanel.ButtonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 384);
            this.Controls.Add(this.ucCatalogTree1);
            this.Controls.Add(this.ucButtonsPanel);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "SelectCatalog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Выбор группы";
            this.ResumeLayout(false);
        }
    }
}
