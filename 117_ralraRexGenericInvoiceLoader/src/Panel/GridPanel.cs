/*
 * Hosts a DataGridView bound through a BindingSource, and derived panels supply their own list and
 * columns while the host supplies the current mapper through the ReceiveMapper delegate. A derived
 * panel sets DataSource and then calls Init with its columns. From then on, each finished cell
 * edit runs UpdateMapper. By default UpdateMapper only fetches the mapper; subclasses override it
 * to write grid values back into that mapper.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace ralraRex.GenericInvoiceLoader.Panel 
{
 public class GridPanel : BasePanel
 {
  /// <summary>
  /// Assigned by the owner after construction; while it is null, RaiseReceiveMapper yields null.
  /// </summary>
  public GetMapper ReceiveMapper;  

  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.Panel panel1;
  private System.Windows.Forms.DataGridView dgvItems;
  private System.Windows.Forms.BindingSource bindingSource1;

  public GridPanel()
  {
   InitializeComponent();
   // Turned off so the grid shows only the columns passed to Init, not every public property of
   // the bound items.
   dgvItems.AutoGenerateColumns = false;
  }

  public object DataSource
  {
   get { return bindingSource1.DataSource; }
   set 
   { 
    bindingSource1.DataSource = value;
    // Makes the currency manager re-read the list so the grid shows the rows of the newly assigned
    // source.
    RefreshDataSource();
   }
  }

  public BindingSource BindingSource { get { return bindingSource1; } }

  public event DataGridViewCellCancelEventHandler CellBeginEdit 
  {
   add { dgvItems.CellBeginEdit += value; }
   remove { dgvItems.CellBeginEdit -= value; }
  }


  protected DataGridView DataGridView
  {
   get { return dgvItems; }
  }

  // Выполняет первоначальную инициализацию дочерних контролов панели
  protected void Init(params DataGridViewColumn[] columns)
  {
   dgvItems.DataSource = bindingSource1;
   dgvItems.Columns.Clear();
   dgvItems.Columns.AddRange(columns);
   RefreshDataSource();
   // Each committed cell edit pushes the grid's values into the mapper through the virtual
   // UpdateMapper.
   dgvItems.CellEndEdit += new DataGridViewCellEventHandler(OnCellEndEdit);
  }

  private void OnCellEndEdit(object sender,DataGridViewCellEventArgs e)
  {
   UpdateMapper();
  }

  private void RefreshDataSource()
  {
   bindingSource1.CurrencyManager.Refresh();
  }

  public override bool IsValid()
  {
   return true;
  }
 
  // Выполняет обновление RawMapper-а. Возвращает тот же самый мэппер с изменениями или новый
  protected virtual BaseMapper UpdateMapper()
  {
   return RaiseReceiveMapper();
  }

  protected BaseMapper RaiseReceiveMapper()
  {
   if (ReceiveMapper != null) return ReceiveMapper();
   return null;
  }
 
  #region Component Designer generated code
  protected override void Dispose(bool disposing)
  {
   if (disposing && (components != null)) components.Dispose();
   base.Dispose(disposing);
  }

  /// <summary>
  /// Users cannot add or delete rows, so the grid's row count stays equal to the count of the bound
  /// list.
  /// </summary>
  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   this.panel1 = new System.Windows.Forms.Panel();
   this.dgvItems = new System.Windows.Forms.DataGridView();
   this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
   ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
   this.SuspendLayout();
   // 
   // panel1
   // 
   this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
   this.panel1.Location = new System.Drawing.Point(0, 301);
   this.panel1.Name = "panel1";
   this.panel1.Size = new System.Drawing.Size(976, 31);
   this.panel1.TabIndex = 4;
   // 
   // dgvItems
   // 
   this.dgvItems.AllowUserToAddRows = false;
   this.dgvItems.AllowUserToDeleteRows = false;
   this.dgvItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
   this.dgvItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
   this.dgvItems.Dock = System.Windows.Forms.DockStyle.Fill;
   this.dgvItems.Location = new System.Drawing.Point(0, 13);
   this.dgvItems.MultiSelect = false;
   this.dgvItems.Name = "dgvItems";
   this.dgvItems.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
   this.dgvItems.Size = new System.Drawing.Size(976, 288);
   this.dgvItems.TabIndex = 3;
   // 
   // GridPanel
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.Controls.Add(this.dgvItems);
   this.Controls.Add(this.panel1);
   this.Name = "GridPanel";
   this.Size = new System.Drawing.Size(976, 332);
   this.Controls.SetChildIndex(this.panel1, 0);
   this.Controls.SetChildIndex(this.dgvItems, 0);
   ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
   this.ResumeLayout(false);
  }
  #endregion
 }
}
