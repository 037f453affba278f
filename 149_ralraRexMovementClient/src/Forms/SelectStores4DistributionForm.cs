/*
 * Lets the user pick a sending and a receiving main store, then distributes goods between them
 * into a newly opened Movement form. When OK is clicked, the pair is validated and stored under
 * the keys "FROM" and "TO" in SelectedStore. Distribution reads the choice back only through that
 * dictionary, so the click handler must fill it first.
 */
using System;
using ralraRex.MetaData.Client;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using System.ComponentModel;
using System.Drawing;
using ralraRex.MetaData.Core.Enums;
using ralraRex.Movement.BusinessObjects;
using Store = ralraRex.Movement.BusinessObjects.Store;

namespace ralraRex.Movement.Client.Forms
{
    /// <summary>
    /// Форма отображения выбора складов для распределения
    /// </summary>
    public class SelectStores4DistributionForm : Form
    {
        private IContainer components;
        private Label label1;
        private ComboBox cbFrom;
        private ComboBox cbTo;
        private Label label2;
        private Button btnOk;
        private Panel panel1;

        /// <summary>
        /// Holds the chosen pair under the keys "FROM" and "TO"; Distribution looks them up by
        /// exactly these keys.
        /// </summary>
        private Dictionary<string, Store> _selectedStore = new Dictionary<string, Store>();

        public Dictionary<string, Store> SelectedStore
        {
            get { return _selectedStore; }
            set { _selectedStore = value; }
        }

        /// <summary>
        /// Конструктор формы
        /// </summary>
        public SelectStores4DistributionForm()
        {
            InitializeComponent();
            // Both combo boxes get the same store list; if the call returns null or nothing, no
            // item is preselected and Validate rejects OK.
            var stores = MatrixDistribution.GetMainStores();
            if (stores != null)
                cbTo.Items.AddRange(stores.ToArray());
            if (cbTo.Items.Count > 0)
                cbTo.SelectedIndex = 0;
            // Items are shown by their NAME member, while SelectedItem stays the Store object that
            // the click handler casts.
            cbTo.DisplayMember = "NAME";

            if(stores!=null)
                cbFrom.Items.AddRange(stores.ToArray());
            if (cbFrom.Items.Count > 0)
                cbFrom.SelectedIndex = 0;
            cbFrom.DisplayMember = "NAME";
        }

        private void Distribution()
        {
            if (SelectedStore == null) return;

            var storeSp = SelectedStore["FROM"];
            var storeMp = SelectedStore["TO"];
            // Distribute takes a list of destinations; here it holds only the single receiving
            // store.
            IList<Store> destStores = new List<Store>(1);
            destStores.Add(storeMp);

            var remainses = MatrixDistribution.GetRemainsByContractors(storeSp.ID_STORE, storeMp.ID_STORE);

            // Opens the Movement plugin in Add mode and then looks it up by name; if it is not
            // found as a PluginFormView, the method ends without distributing.
            AppManager.Execute("Movement", EFormKind.Add);
            var form = AppManager.FindChildForm("Movement") as PluginFormView;
            if (form == null) return;
            IGridController grid = form.Grid(0);
            var controller = new MovementController(grid);

            MatrixDistribution distr = new MatrixDistribution(controller);
            // Fills the first grid of the new movement form with the source store's remains,
            // through a controller bound to that same grid.
            distr.Distribute(remainses, destStores, grid);

            grid.RefreshData();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (Validate())
            {
                // Dictionary.Add throws if the key already exists; the form closes right after, so
                // each successful click adds the keys once.
                _selectedStore.Add("TO", (Store) cbTo.SelectedItem);
                _selectedStore.Add("FROM", (Store)cbFrom.SelectedItem);
                Distribution();
                Close();
            }
        }

        private bool Validate()
        {
            if(cbFrom.SelectedItem==null || cbTo.SelectedItem==null)
            {
                MessageBox.Show("Не определен склад-отправитель или склад-получатель", "Внимание",
                                      MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;              
            }
            // Stores are compared by ID_STORE, so choosing the same store in both lists is
            // refused.
            if(((Store)cbFrom.SelectedItem).ID_STORE==((Store)cbTo.SelectedItem).ID_STORE)
            {
                MessageBox.Show("Склад-отправитель и склад-получатель должны быть различны", "Внимание",
                                      MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.cbFrom = new ComboBox();
            this.cbTo = new ComboBox();
            this.label2 = new Label();
            this.btnOk = new Button();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Склад-отправитель:";
            // 
            // cbFrom
            // 
            this.cbFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFrom.FormattingEnabled = true;
            this.cbFrom.Location = new Point(15, 26);
            this.cbFrom.Name = "cbFrom";
            this.cbFrom.Size = new Size(257, 21);
            this.cbFrom.TabIndex = 1;
            // 
            // cbTo
            // 
            this.cbTo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTo.FormattingEnabled = true;
            this.cbTo.Location = new Point(15, 80);
            this.cbTo.Name = "cbTo";
            this.cbTo.Size = new Size(257, 21);
            this.cbTo.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 63);
            this.label2.Name = "label2";
            this.label2.Size = new Size(101, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Склад-получатель:";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(206, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 119);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(284, 29);
            this.panel1.TabIndex = 7;
            // 
            // SelectStores4DistributionForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 148);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cbTo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbFrom);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectStores4DistributionForm";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Распределение товаров по складам";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
