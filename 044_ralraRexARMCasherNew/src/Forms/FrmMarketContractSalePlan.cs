/*
 * Lists MarketContractSalePlan rows in a table editor and reports the user's pick through the
 * SelectGoodsPlan event, whose handlers read SelectedGoodsPlan for the current row. A double-click
 * on a data cell raises the event, and so does Enter on a current row, as long as no cell is being
 * edited. Escape sets DialogResult.Cancel and closes the form, but a selection only raises the
 * event and leaves closing to the handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
  public class FrmMarketContractSalePlan : Form
  {
    private System.ComponentModel.IContainer components;
    private ralraRex.ARMCasherNew.Controls.ARMTableEditorControl tecGoodsPlan;

    public FrmMarketContractSalePlan()
    {
      InitializeComponent();
      ((UserControl)tecGoodsPlan).Load += OnGoosPlanLoad;
      tecGoodsPlan.DataGridView.CellDoubleClick += OnGoodsPlanGridMouseDoubleClick;
      tecGoodsPlan.DataGridView.KeyDown += OnGoodsPlanGridKeyDown;
    }

    private void OnGoodsPlanGridMouseDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Negative indices mean a header was clicked, which selects nothing.
      if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !tecGoodsPlan.DataGridView.IsCurrentCellInEditMode)
        OnSelectGoodsPlan(EventArgs.Empty);
    }

    private void OnGoodsPlanGridKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData == Keys.Return && tecGoodsPlan.BindingSource.Current != null && !tecGoodsPlan.DataGridView.IsCurrentCellInEditMode)
      {
        // Suppressing the key stops the grid from also moving to the next row on Enter.
        e.SuppressKeyPress = true;
        OnSelectGoodsPlan(EventArgs.Empty);
      }
    }

    /// <summary> Clears the context menu, sets up row selection and the goods column header </summary>
    protected void OnGoosPlanLoad(object sender, EventArgs e)
    {
      // Only tecGoodsPlan's Load is wired to this handler, so sender is that editor.
      var grid = (ralraRex.MetaData.Core.MetaGe.TableEditorControl) sender;

      grid.ContextMenuGrid.Items.Clear();
      grid.DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      grid.DataGridView.MultiSelect = false;
      grid.DataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
      // GetColumn may return null, so the caption is set only when a Goods column exists.
      var columnGoodsName = grid.GetColumn("Goods");
      if (columnGoodsName != null)
        columnGoodsName.HeaderText = "Наименование";
   }

    public FrmMarketContractSalePlan(List<ARMBusinessLogic.MarketContractSalePlan> plan)
      : this()
    {
      // The plan list becomes the editor's data source, and its current row backs
      // SelectedGoodsPlan.
      tecGoodsPlan.DataSource = plan;
    }

    public ARMBusinessLogic.MarketContractSalePlan SelectedGoodsPlan
    {
      get
      {
        // Null when nothing is current or the current row is not a MarketContractSalePlan.
        return tecGoodsPlan.BindingSource.Current as ARMBusinessLogic.MarketContractSalePlan;
      }
    }

    public event EventHandler SelectGoodsPlan;

    private void OnSelectGoodsPlan(EventArgs e)
    {
      if (SelectGoodsPlan != null)
        SelectGoodsPlan(this, e);
    }

    private void FrmMarketContractSalePlan_KeyDown(object sender, KeyEventArgs e)
    {
      // KeyPreview, set in InitializeComponent, lets the form see Escape before the grid does.
      if (e.KeyData == Keys.Escape)
      {
        e.SuppressKeyPress = true;
        this.DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    /// <summary> Clean up any resources being used. </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.tecGoodsPlan = new ralraRex.ARMCasherNew.Controls.ARMTableEditorControl();
            this.SuspendLayout();
            // 
            // tecGoodsPlan
            // 
            this.tecGoodsPlan.DataSource = null;
            this.tecGoodsPlan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tecGoodsPlan.Location = new System.Drawing.Point(0, 0);
            this.tecGoodsPlan.Mnemocode = "MARKET_CONTRACT_SALE_PLAN";
            this.tecGoodsPlan.Name = "tecGoodsPlan";
            this.tecGoodsPlan.ObjectList = null;
            this.tecGoodsPlan.SearchingEnabled = true;
            this.tecGoodsPlan.Size = new System.Drawing.Size(284, 261);
            this.tecGoodsPlan.TabIndex = 0;
            // 
            // FrmMarketContractSalePlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.tecGoodsPlan);
            this.KeyPreview = true;
            this.Name = "FrmMarketContractSalePlan";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "План продаж";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMarketContractSalePlan_KeyDown);
            this.ResumeLayout(false);

    }
    #endregion
  }
}
