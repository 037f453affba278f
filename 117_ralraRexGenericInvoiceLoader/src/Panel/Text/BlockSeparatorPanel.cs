/*
 * Shows every block field of the current text invoice together with its block separator spec, and
 * lets the user edit that spec in a popup dialog. Init asks the host for the TextMapper, wraps
 * each RawFieldBlock in a BlockSeparator and binds the list to two columns: a read-only path name
 * and a popup cell for the spec. Starting an edit hooks that cell's popup to OnPopup, which opens
 * a MappingControl on the row's spec and stores the result on the field. Ending an edit runs
 * UpdateMapper, which copies each spec onto its field again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using ralraRex.MetaData.Core;
using ralraRex.GenericInvoiceLoader.Controls;
using System.Collections.Generic;

namespace ralraRex.GenericInvoiceLoader.Panel.Text
{
  public class BlockSeparatorPanel: GridPanel
  {
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// One entry per block field, in the order the grid shows them; the list is cleared and rebuilt
    /// on each Init.
    /// </summary>
    List<BlockSeparator> blocks = new List<BlockSeparator>();
    public BlockSeparatorPanel()
    {
      InitializeComponent();
      // Right after construction ReceiveMapper is still null, so this call returns early; rows
      // appear only when Init runs again after the host attaches the delegate.
      Init();
    }

    public override void Init()
    {
      base.Init();
      blocks.Clear();
      var mapper = (TextMapper)RaiseReceiveMapper();
      // With no mapper the list stays empty, and neither the data source nor the columns are set
      // up.
      if (mapper == null) return;
      var fields = RawInvoice.GetFieldsByType<TextField,TextBlock,TextCollection>(typeof(RawFieldBlock<TextField,TextBlock,TextCollection>),mapper.TextInvoice);
      foreach (RawField<TextField> field in fields)
      {
        // Only block fields are wrapped; a field of any other type in the result is skipped.
        if (field is RawFieldBlock<TextField, TextBlock, TextCollection>)
        {
          blocks.Add(new BlockSeparator((RawFieldBlock<TextField,TextBlock,TextCollection>)field));
        }
      }
      // Настройка источника данных
      DataSource = blocks;
      // Настройка колонок таблицы
      var blockColumn = new DataGridViewTextBoxColumn();
      blockColumn.HeaderText    = "Блок данных";
      blockColumn.DataPropertyName = "BlockName";
      blockColumn.ReadOnly         = true;
      var separatorColumn = new DataGridViewTextBoxColumn();
      separatorColumn.HeaderText    = "Разделитель";
      separatorColumn.DataPropertyName = "BlockSpec";
      // This cell type raises CellPopup, which OnCellBeginEdit wires to the spec editor.
      separatorColumn.CellTemplate  = new Controls.DataGridViewPopupCell();
 

      Init(new DataGridViewColumn[]{blockColumn,separatorColumn});
      CellBeginEdit += new DataGridViewCellCancelEventHandler(OnCellBeginEdit);
    }

    // Обработка начала редактирования блока
    private void OnCellBeginEdit(object sender,DataGridViewCellCancelEventArgs e)
    {
      DataGridViewCell cell = DataGridView.CurrentCell;
      // Removing the handler before adding it keeps exactly one OnPopup subscription per cell,
      // however many times editing starts on it.
      if (cell is Controls.DataGridViewPopupCell)
      {
        ((Controls.DataGridViewPopupCell)cell).CellPopup -= new EventHandler(OnPopup);
        ((Controls.DataGridViewPopupCell)cell).CellPopup += new EventHandler(OnPopup);
      }
    }

    private void OnPopup(object sender,EventArgs e)
    {
      // The grid row index is used as the list index; this holds because the grid shows the bound
      // list in its own order and rows cannot be added or removed.
      BlockSeparator separator = blocks[DataGridView.CurrentRow.Index];

      using (MappingControl<TextBlock> control = new MappingControl<TextBlock>())
      {
        control.Init(separator.BlockSpec);
        // On OK, the BlockSpec setter writes the new spec straight to the field, and ResetItem
        // redraws the row because BlockSeparator raises no change notification. Cancelling leaves
        // the spec untouched.
        if (control.ShowDialog() == DialogResult.OK)
        {
          // Выполняем ответное присвоение
          separator.BlockSpec = control.Value;
          // Выполняем обновление отображаемых данных
          BindingSource.ResetItem(DataGridView.CurrentRow.Index);
        }
      }
    }

    // Выполняет обновление RawMapper-а. Возвращает тот же самый мэппер с изменениями или новый
    protected override BaseMapper UpdateMapper()
    {
      var mapper = ReceiveMapper() as TextMapper;
      if (mapper != null)
      {
        // Applies each row's spec to its block field again. When the mapper is null or not a
        // TextMapper, the fields are left alone and null is returned.
        foreach (var block in blocks)
        {
          block.BlockField.BlockFormatSpec = block.BlockSpec;
        }
      }
      return mapper;
    }

    #region Component Designer generated code
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // BlockSeparatorPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.HeaderText = "Разделители блоков";
      this.Name = "BlockSeparatorPanel";
      this.Size = new System.Drawing.Size(976, 415);
      this.ResumeLayout(false);
    }

    #endregion
  }

  /// <summary>
  /// Класс для отображения сепаратора в гриде
  /// </summary>
  public class BlockSeparator
  {
    private RawFieldBlock<TextField,TextBlock,TextCollection> blockField;
    public RawFieldBlock<TextField,TextBlock,TextCollection> BlockField
    {
      get { return blockField; }
    }

    public string BlockName 
    {
      get 
      {
        string description = string.Empty;
        // Follows the chain of fields leading to this block and joins their descriptions, each
        // with a leading slash. For example, descriptions Invoice then Lines give
        // "/Invoice/Lines", and an empty path gives an empty string.
        var fields = RawInvoice.GetFieldPath<TextField,TextBlock,TextCollection>(blockField.Name, RawInvoice.Invoice<TextField,TextBlock,TextCollection>());
        foreach (var field in fields) 
        {
          description = description + "/" + field.Description;
        }
      return description;
      } 
    }

    /// <summary>
    /// Reads and writes the block field itself, so an edit reaches the field as soon as it is
    /// assigned.
    /// </summary>
    public TextBlock BlockSpec 
    {
      get { return blockField.BlockFormatSpec; }
      set { blockField.BlockFormatSpec = value; }
    }

    public BlockSeparator(RawFieldBlock<TextField,TextBlock,TextCollection> field)
    {
      blockField = field;
    }
  }
}
