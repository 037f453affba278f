/*
 * Shows every collection field of the current text invoice with its separators spec, and lets the
 * user edit that spec in a popup dialog. Init fetches the TextMapper, wraps each
 * RawFieldCollection in a CollectionSeparators entry and binds the list to a read-only path column
 * and a popup spec column. Beginning an edit attaches OnPopup to the cell, and confirming the
 * dialog writes the new spec onto the collection field. After each edit, UpdateMapper gets the
 * mapper through GridPanel's default and copies every spec onto its field.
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
  /// <summary>
  /// Панель отображения разделителей коллекций
  /// </summary>
  public class CollectionSeparatorsPanel: GridPanel
  {
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// One entry per collection field, kept in grid order and rebuilt whenever Init runs.
    /// </summary>
    List<CollectionSeparators> collections = new List<CollectionSeparators>();

    public CollectionSeparatorsPanel()
    {
      InitializeComponent();
      // ReceiveMapper is null at this point, so Init stops early; the grid fills only when Init is
      // called again after the host sets the delegate.
      Init();
    }

    public override void Init()
    {
      base.Init();
      collections.Clear();
      var mapper = (TextMapper)RaiseReceiveMapper();
      // Without a mapper, the list remains empty and no data source or columns are configured.
      if (mapper == null) return;
      var fields = RawInvoice.GetFieldsByType<TextField,TextBlock,TextCollection>(typeof(RawFieldCollection<TextField,TextCollection>),mapper.TextInvoice);
      foreach (RawField<TextField> field in fields)
      {
        // Every returned field is cast to a collection field, so a field of another type would
        // make this cast throw.
        collections.Add(new CollectionSeparators((RawFieldCollection<TextField,TextCollection>)field));
      }
      // Настройка источника данных
      DataSource = collections;
      // Настройка колонок таблицы
      var collectionColumn = new DataGridViewTextBoxColumn();
      collectionColumn.HeaderText    = "Коллекция данных";
      collectionColumn.DataPropertyName = "CollectionName";
      collectionColumn.ReadOnly         = true;
      var separatorColumn = new DataGridViewTextBoxColumn();
      separatorColumn.HeaderText    = "Разделители";
      separatorColumn.DataPropertyName = "CollectionSpec";
      // The popup cell raises CellPopup, which OnCellBeginEdit routes to OnPopup.
      separatorColumn.CellTemplate  = new Controls.DataGridViewPopupCell();
 
      Init(new DataGridViewColumn[]{collectionColumn,separatorColumn});
      CellBeginEdit += OnCellBeginEdit;
    }


    // Обработка начала редактирования коллекции
    private void OnCellBeginEdit(object sender,DataGridViewCellCancelEventArgs e)
    {
      DataGridViewCell cell = DataGridView.CurrentCell;
      // Detaching before attaching prevents OnPopup from being subscribed several times when the
      // same cell is edited repeatedly.
      if (cell is Controls.DataGridViewPopupCell)
      {
        ((Controls.DataGridViewPopupCell)cell).CellPopup -= OnPopup;
        ((Controls.DataGridViewPopupCell)cell).CellPopup += OnPopup;
      }
    }

    private void OnPopup(object sender, EventArgs e)
    {
      // The current row's index selects the entry directly, relying on the grid listing the
      // entries in list order with no rows added or deleted.
      CollectionSeparators separator = collections[DataGridView.CurrentRow.Index];

      using (MappingControl<TextCollection> control = new MappingControl<TextCollection>())
      {
        control.Init(separator.CollectionSpec);
        // Only OK stores the dialog's value, through the CollectionSpec setter. ResetItem then
        // refreshes the row because CollectionSeparators does not announce changes. Cancel keeps
        // the old spec.
        if (control.ShowDialog() == DialogResult.OK)
        {
          // Выполняем ответное присвоение
          separator.CollectionSpec = control.Value;
          // Выполняем обновление отображаемых данных
          BindingSource.ResetItem(DataGridView.CurrentRow.Index);
        }
      }
    }

    // Выполняет обновление RawMapper-а. Возвращает тот же самый мэппер с изменениями или новый
    protected override BaseMapper UpdateMapper()
    {
      // The base method yields null when no delegate is attached, and then nothing is copied and
      // null is returned.
      var mapper = base.UpdateMapper() as TextMapper;
      if (mapper != null)
      {
        foreach (var collection in collections)
        {
          collection.Collection.CollectionFormatSpec = collection.CollectionSpec;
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
      // CollectionSeparatorsPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.HeaderText = "Разделители коллекций";
      this.Name = "CollectionSeparatorsPanel";
      this.Size = new System.Drawing.Size(976, 415);
      this.ResumeLayout(false);
    }

    #endregion
  }

  public class CollectionSeparators
  {
    private RawFieldCollection<TextField,TextCollection> collection;

    public RawFieldCollection<TextField,TextCollection> Collection
    {
      get { return collection; }
    }

    public string CollectionName { 
      get 
      {
        string description = string.Empty;
        // Concatenates the descriptions along this collection's field path, each preceded by a
        // slash. For example, Invoice and Items give "/Invoice/Items", and no path fields give an
        // empty string.
        var fields = RawInvoice.GetFieldPath<TextField,TextBlock,TextCollection>(collection.Name, RawInvoice.Invoice<TextField,TextBlock,TextCollection>());
        foreach (var field in fields) 
        {
          description = description + "/" + field.Description;
        }
      return description;
      } 
    }

    /// <summary>
    /// Delegates to the collection field itself, so assigning a spec changes the field immediately.
    /// </summary>
    public TextCollection CollectionSpec 
    {
      get { return collection.CollectionFormatSpec; }
      set { collection.CollectionFormatSpec = value; }
    }

    public CollectionSeparators(RawFieldCollection<TextField,TextCollection> collection)
    {
      this.collection = collection;
    }
  }

}
