/*
 * Edit window for the coefficient set. One table editor, bound to the settings list, is shown
 * under two tabs: margins and shifts. Switching tabs moves that same grid onto the chosen page and
 * changes which columns are visible, so only one grid exists. Edits are refused cell by cell when
 * CanModify is false, and the save button hands off to the base form's save. Validation goes back
 * to ShiftAndMarginCoeffsController, so the form must be opened by that controller.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Core.MetaGe;

#endregion

namespace ralraRex.Dictionary.Client.ShiftAndMarginCoeffs
{
    public class ShiftAndMarginCoeffsSettingsForm : BaseForm, IBaseFormMethods
    {
        private IContainer components;
        private ToolStrip toolStrip1;
        private TableEditorControl tecCoeffs;
        private ToolStripButton _saveChangestsB;
        private TabControl _tabControl;
        private TabPage _margintP;
        private TabPage _shifttP;

        /// <summary>
        /// Hooks the cell-edit check after the designer code has created tecCoeffs. The save button
        /// starts enabled until SetControlsState sets it from the edit right.
        /// </summary>
        public ShiftAndMarginCoeffsSettingsForm()
        {
            InitializeComponent();
            tecCoeffs.GridCellBeginEdit += OnCellBeginEdit;
            _saveChangestsB.Enabled = true;
        }

        void OnGridStoresSelectionChanged(object sender, System.EventArgs e)
        {
            SetControlsState();
        }

        /// <summary>
        /// Cancelling here keeps the grid from entering edit mode, so a user without the right can
        /// view values but not change them.
        /// </summary>
        void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = !CanModify;
        }

        ShiftAndMarginCoeffsSettings Settings
        {
            get { return (ShiftAndMarginCoeffsSettings)EditObject; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            // Binds the grid to the list itself, so edits in the grid change the items in
            // Settings.CoeffsList.
            tecCoeffs.DataSource = Settings.CoeffsList;
        }

        public void SetControlsState(bool canModify)
        {
            _saveChangestsB.Enabled = canModify;
        }

        /// <summary>
        /// Nothing is copied back, since the grid is bound to the list that Save serializes.
        /// </summary>
        public void Control2Object(IBusinessObject editObject)
        {
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // The cast assumes _controller is a ShiftAndMarginCoeffsController and throws
            // otherwise.
            return ((ShiftAndMarginCoeffsController) _controller).ValidateObject(editObject);
        }

        public string DocumentType
        {
            get { return "Справочник коэффициентов смен и маржинальности"; }
        }

        private void RefreshCoeffs(List<ShiftAndMarginCoeffs> select)
        {
            tecCoeffs.BindingSource.ResetBindings(false);
            tecCoeffs.Refresh();
            if (@select == null)
            {
                return;
            }
            foreach (DataGridViewRow r in tecCoeffs.DataGridView.Rows)
            {
                var v = (ShiftAndMarginCoeffs)r.DataBoundItem;
                r.Selected = select.Contains(v);
            }
        }

        /// <summary>
        /// Sets the grid to single full-row selection and starts with the margin view, which
        /// matches tab 0, where the grid sits at design time. The DesignMode guard keeps column
        /// lookups and the message box out of the designer.
        /// </summary>
        void ShiftAndMarginCoeffsFormLoad(object sender, System.EventArgs e)
        {
            tecCoeffs.ContextMenuGrid.Items.Clear();
            tecCoeffs.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tecCoeffs.DataGridView.MultiSelect = false;
            tecCoeffs.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
            if (!DesignMode)
            {
                SetMColumnsVisible(true);
                SetShiftColumnsVisible(false);
                if (!CanModify)
                {
                    MessageBox.Show("Редактирование справочника доступно только для роли ГСПО/Администратор.", 
                                    "",
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Runs before the tab changes. For tab 1 it shows DAY_SHIFT and NIGHT_SHIFT, hides M1 to
        /// M6 and moves the grid onto the shift page; tab 0 does the reverse.
        /// </summary>
        private void TabControlSelecting(object sender, TabControlCancelEventArgs e)
        {
            if (!DesignMode)
            {
                SetShiftColumnsVisible(e.TabPageIndex == 1);
                SetMColumnsVisible(e.TabPageIndex == 0);
                if (e.TabPageIndex == 0)
                    tecCoeffs.Parent = _margintP;
                if (e.TabPageIndex == 1)
                    tecCoeffs.Parent = _shifttP;
            }
        }

        /// <summary>
        /// One chained assignment gives all six margin columns the same visibility.
        /// </summary>
        private void SetMColumnsVisible(bool visible)
        {
            tecCoeffs.GetColumn("M1").Visible = tecCoeffs.GetColumn("M2").Visible =
                                                tecCoeffs.GetColumn("M3").Visible = tecCoeffs.GetColumn("M4").Visible =
                                                                                    tecCoeffs.GetColumn("M5").Visible =
                                                                                    tecCoeffs.GetColumn("M6").Visible =
                                                                                    visible;
        }

        private void SetShiftColumnsVisible(bool visible)
        {
            tecCoeffs.GetColumn("DAY_SHIFT").Visible = visible;
            tecCoeffs.GetColumn("NIGHT_SHIFT").Visible = visible;
        }

        /// <summary>
        /// Routes the toolbar button to the base form's save handler.
        /// </summary>
        private void SaveChangestsBClick(object sender, System.EventArgs e)
        {
            bSave_Click(this, System.EventArgs.Empty);
        }

        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
        /// <summary>
        /// Designer layout: the grid starts inside the margin page, and the base form's bottom
        /// panel is hidden and disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this._saveChangestsB = new System.Windows.Forms.ToolStripButton();
            this.tecCoeffs = new ralraRex.MetaData.Core.MetaGe.TableEditorControl();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._margintP = new System.Windows.Forms.TabPage();
            this._shifttP = new System.Windows.Forms.TabPage();
            this.pBottom.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this._tabControl.SuspendLayout();
            this._margintP.SuspendLayout();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.Enabled = false;
            this.pBottom.TabIndex = 1;
            this.pBottom.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._saveChangestsB});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(483, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // _saveChangestsB
            // 
            this._saveChangestsB.Image = global::ralraRex.Dictionary.Client.Properties.Resources.floppy_blue_16x16;
            this._saveChangestsB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._saveChangestsB.Name = "_saveChangestsB";
            this._saveChangestsB.Size = new System.Drawing.Size(138, 22);
            this._saveChangestsB.Text = "Сохранить изменения";
            this._saveChangestsB.Click += new System.EventHandler(this.SaveChangestsBClick);
            // 
            // tecCoeffs
            // 
            this.tecCoeffs.DataSource = null;
            this.tecCoeffs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecCoeffs.Location = new System.Drawing.Point(3, 3);
            this.tecCoeffs.Mnemocode = "SHIFT_AND_MARGIN_COEFFS";
            this.tecCoeffs.Name = "tecCoeffs";
            this.tecCoeffs.ObjectList = null;
            this.tecCoeffs.SearchingEnabled = true;
            this.tecCoeffs.Size = new System.Drawing.Size(469, 215);
            this.tecCoeffs.TabIndex = 3;
            this.tecCoeffs.TabStop = false;
            // 
            // _tabControl
            // 
            this._tabControl.Controls.Add(this._margintP);
            this._tabControl.Controls.Add(this._shifttP);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Location = new System.Drawing.Point(0, 25);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            this._tabControl.Size = new System.Drawing.Size(483, 247);
            this._tabControl.TabIndex = 4;
            this._tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.TabControlSelecting);
            // 
            // _margintP
            // 
            this._margintP.Controls.Add(this.tecCoeffs);
            this._margintP.Location = new System.Drawing.Point(4, 22);
            this._margintP.Name = "_margintP";
            this._margintP.Padding = new System.Windows.Forms.Padding(3);
            this._margintP.Size = new System.Drawing.Size(475, 221);
            this._margintP.TabIndex = 0;
            this._margintP.Text = "Маржинальность";
            this._margintP.UseVisualStyleBackColor = true;
            // 
            // _shifttP
            // 
            this._shifttP.Location = new System.Drawing.Point(4, 22);
            this._shifttP.Name = "_shifttP";
            this._shifttP.Padding = new System.Windows.Forms.Padding(3);
            this._shifttP.Size = new System.Drawing.Size(475, 221);
            this._shifttP.TabIndex = 1;
            this._shifttP.Text = "Смены";
            this._shifttP.UseVisualStyleBackColor = true;
            // 
            // ShiftAndMarginCoeffsSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 301);
            this.Controls.Add(this._tabControl);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ShiftAndMarginCoeffsSettingsForm";
            this.Text = "ShiftAndMarginCoeffsForm";
            this.Load += new System.EventHandler(this.ShiftAndMarginCoeffsFormLoad);
            this.Controls.SetChildIndex(this.pBottom, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this._tabControl, 0);
            this.pBottom.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this._tabControl.ResumeLayout(false);
            this._margintP.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
