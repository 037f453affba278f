/*
 * Edits one AUCTION object: Object2Control copies its header fields into the editors and binds the
 * item grid to its SpecificationItems list, and Control2Object writes the editors back onto the
 * object. Rows in the specification grid are added and edited through an
 * AuctionSpecificationItemController dialog. Deleting removes the row from the list directly.
 * DoItemLoad and DoItemSave move item data between that list and an ItemEventArgs item, matched by
 * global id, so an edit works on a copy and the list changes only on save. The toolbar buttons,
 * the menu items, a grid double-click and the Enter key all route to the same three helper
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Auction.BusinessObjects;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Auction.Client
{
  public partial class AuctionForm : BaseForm, IBaseFormMethods
  {
    #region Поля

    /// <summary>
    /// Добавить спецификацию
    /// </summary>
    private readonly ToolStripMenuItem _tsmiAddSpecificationItem;

    /// <summary>
    /// Редактировать спецификацию
    /// </summary>
    private readonly ToolStripMenuItem _tsmiEditSpecificationItem;

    /// <summary>
    /// Удалить спецификацию
    /// </summary>
    private readonly ToolStripMenuItem _tsmiDeleteSpecificationItem;

    #endregion Поля

    /// <summary>
    /// Конструктор
    /// </summary>
    public AuctionForm()
    {
      // Must run first: tecItems and the other controls are only created inside
      // InitializeComponent, so the handlers below would fail on null before it.
      InitializeComponent();

      // Each menu item calls the same helper as the matching toolbar button.
      _tsmiAddSpecificationItem = new ToolStripMenuItem("Добавить");
      _tsmiAddSpecificationItem.Click += OnAddSpecificationItem;
      _tsmiEditSpecificationItem = new ToolStripMenuItem("Изменить");
      _tsmiEditSpecificationItem.Click += OnEditSpecificationItem;
      _tsmiDeleteSpecificationItem = new ToolStripMenuItem("Изменить");
      _tsmiDeleteSpecificationItem.Click += OnDeleteSpecificationItem;

      // A double-click reuses the toolbar edit handler, and Enter calls the edit helper directly,
      // so both behave like the edit button.
      tecItems.DataGridView.DoubleClick += tsbEdit_Click;
      tecItems.DataGridView.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) EditSpecificationItem(); };
    }

    #region Вспомогательные методы

    /// <summary>
    /// Добавить позицию спецификации
    /// </summary>
    protected void AddSpecificationItem()
    {
      DataRowItem dataRowItem;
      // A fresh, empty item is handed to the dialog. Nothing here adds it to
      // Auction.SpecificationItems; DoItemSave appends an item when no list entry matches the
      // saved item's RowGuid.
      var specItem = new AUCTION_SPECIFICATION_ITEM();

      // The form's _controller is cast to AuctionController, which throws if it is another type.
      // The new controller also gets the first grid of the AUCTION_SPECIFICATION_ITEM plugin view.
      var controller = new AuctionSpecificationItemController(
        (AuctionController) _controller,
        tecItems.GetPluginView("AUCTION_SPECIFICATION_ITEM").Grid(0));

      controller.ObjectEditDialog(specItem, EEditMode.Add, out dataRowItem);
    }

    /// <summary>
    /// Изменить позицию спецификации
    /// </summary>
    protected void EditSpecificationItem()
    {
      // On an empty list BindingSource.Current is null, so without this guard a null item would
      // reach the dialog.
      if (tecItems.BindingSource.Count == 0)
        return;

      DataRowItem dataRowItem;
      var specItem = (AUCTION_SPECIFICATION_ITEM) tecItems.BindingSource.Current;

      var controller = new AuctionSpecificationItemController(
        (AuctionController) _controller, 
        tecItems.GetPluginView("AUCTION_SPECIFICATION_ITEM").Grid(0));

      controller.ObjectEditDialog(specItem, EEditMode.Edit, out dataRowItem);
    }

    /// <summary>
    /// Удалить позицию спецификации
    /// </summary>
    protected void DeleteSpecificationItem()
    {
      if (tecItems.BindingSource.Count == 0)
        return;

      // Removes the current row's object by reference. ResetBindings(false) then makes the grid
      // re-read the list so the removed row disappears.
      Auction.SpecificationItems.Remove((AUCTION_SPECIFICATION_ITEM)tecItems.BindingSource.Current);
      tecItems.BindingSource.ResetBindings(false);
    }

    #endregion Вспомогательные методы

    #region Обработчики событий
    
    /// <summary>
    /// Добавить позицию спецификации
    /// </summary>
    private void OnAddSpecificationItem(object sender, EventArgs e)
    {
      AddSpecificationItem();
    }

    /// <summary>
    /// Изменить позицию спецификации
    /// </summary>
    private void OnEditSpecificationItem(object sender, EventArgs e)
    {
      EditSpecificationItem();
    }

    /// <summary>
    /// Удалить позицию спецификации
    /// </summary>
    private void OnDeleteSpecificationItem(object sender, EventArgs e)
    {
      DeleteSpecificationItem();
    }
    #endregion Обработчики событий

    #region Свойства

    /// <summary>
    /// Аукцион
    /// </summary>
    public AUCTION Auction
    {
      // Throws InvalidCastException if the base form's EditObject is not an AUCTION.
      get { return (AUCTION)EditObject; }
    }

    #endregion Свойства
    #region IBaseFormMethods Members

    /// <summary>
    /// SetControlsState
    /// </summary>
    /// <param name="canModify"></param>
    public void SetControlsState(bool canModify)
    {
    }

    #endregion

    #region IBaseMethods Members

    /// <summary>
    /// DocumentType
    /// </summary>
    public string DocumentType
    {
      get { return "Аукцион"; }
    }

    #endregion

    #region IControlManager Members

    /// <summary>
    /// Control2Object
    /// </summary>
    /// <param name="editObject"></param>
    public void Control2Object(IBusinessObject editObject)
    {
      // Only the header fields are copied here. Specification items need no copy, because the grid
      // is bound straight to auction.SpecificationItems, so add, edit and delete already changed
      // that list.
      var auction = (AUCTION) editObject;

      auction.NAME               = editAuctionName.Text;
      auction.AUCTION_NUM        = editAuctionNumber.Text;
      auction.AUCTION_DATE       = editAuctionDate.Value;
      auction.APPLICATION_DATE   = editApplicationDate.Value;
      auction.ADMISSION_DATE     = editAdmissionDate.Value;
      auction.ID_TASK_PROGRAM_GLOBAL = editTaskProgram.Guid;
      auction.NOTICE_DATE        = editNoticeDate.Value;
      auction.NOTICE_NUM         = editNoticeNumber.Text;
      auction.COMMENT            = editComment.Text;
    }

    /// <summary>
    /// Object2Control
    /// </summary>
    /// <param name="editObject"></param>
    public void Object2Control(IBusinessObject editObject)
    {
      var auction = (AUCTION) editObject;

      // The grid is bound to the object's own list rather than a copy. CurrencyManager.Refresh at
      // the end repaints it after all the fields are set.
      tecItems.BindingSource.DataSource = auction.SpecificationItems;
      tecItems.BindingSource.ResetBindings(false);

      editAuctionName.Text               = auction.NAME;
      editAuctionNumber.Text             = auction.AUCTION_NUM;
      editAuctionDate.Value              = auction.AUCTION_DATE;
      editApplicationDate.Value          = auction.APPLICATION_DATE;
      editAdmissionDate.Value            = auction.ADMISSION_DATE;
      editTaskProgram.Guid               = auction.ID_TASK_PROGRAM_GLOBAL;
      editNoticeDate.Value               = auction.NOTICE_DATE;
      editNoticeNumber.Text              = auction.NOTICE_NUM;
      editComment.Text                   = auction.COMMENT;

      tecItems.BindingSource.CurrencyManager.Refresh();
    }

    /// <summary>
    /// ValidateObject
    /// </summary>
    /// <param name="editObject"></param>
    /// <returns></returns>
    public bool ValidateObject(IBusinessObject editObject)
    {
      return true;
    }

    #endregion

    #region COMPacket Members

    /// <summary>
    /// Обработка загрузки данных
    /// </summary>
    /// <param name="sender">инициатор</param>
    /// <param name="e">параметры информирования</param>
    public void DoItemLoad(object sender, ItemEventArgs e)
    {
      // With no row identity there is nothing to match, so e.Item is left untouched.
      if (e.DataRowItem == null)
        return;

      // Looks up the list entry whose global id equals the row's Guid. If none matches, e.Item
      // stays as it was, possibly null.
      var editSpecificationItem = Auction.SpecificationItems.Find(delegate(AUCTION_SPECIFICATION_ITEM asi)
                                                               {
                                                                 return asi.ID_AUCTION_SPECIFICATION_ITEM_GLOBAL ==
                                                                        e.DataRowItem.Guid;
                                                               });

      if (editSpecificationItem != null)
      {
        // Creates a target when the caller passed none, so that CopyTo has somewhere to write.
        if (e.Item == null)
          e.Item = new AUCTION_SPECIFICATION_ITEM();

        // Copies the list entry into e.Item, so edits made in the dialog do not touch the list
        // until DoItemSave.
        ObjectCopier.CopyTo(editSpecificationItem, e.Item);
      }
    }

    /// <summary>
    /// Обработка сохранения данных
    /// </summary>
    /// <param name="sender">инициатор</param>
    /// <param name="e">параметры информирования</param>
    public void DoItemSave(object sender, ItemEventArgs e)
    {
      // Items of any other type are ignored.
      if (e.Item is AUCTION_SPECIFICATION_ITEM)
      {
        AUCTION_SPECIFICATION_ITEM editSpecificationItem = Auction.SpecificationItems.Find(asi => asi.ID_AUCTION_SPECIFICATION_ITEM_GLOBAL == e.Item.RowGuid);
        var position = -1;
        
        // If no entry has the saved item's RowGuid, a new entry is appended, and its position is
        // the old count. For example, with 3 items the new one lands at index 3. ResetBindings
        // runs before Position is set, so the BindingSource already knows the new count.
        if (editSpecificationItem == null)
        {
          editSpecificationItem = new AUCTION_SPECIFICATION_ITEM();
          position = Auction.SpecificationItems.Count;

          Auction.SpecificationItems.Add(editSpecificationItem);
          tecItems.BindingSource.ResetBindings(false);
        }
        else
          position = tecItems.BindingSource.IndexOf(editSpecificationItem);

        // Copies the dialog's data into the list entry, then moves the grid's current row to it
        // and redraws it.
        ObjectCopier.CopyTo(e.Item, editSpecificationItem);
        tecItems.BindingSource.Position = position;
        tecItems.BindingSource.ResetCurrentItem();
        tecItems.DataGridView.Refresh();
      }
    }

    #endregion

    private void tsbAdd_Click(object sender, EventArgs e)
    {
      AddSpecificationItem();
    }

    private void tsbDel_Click(object sender, EventArgs e)
    {
      DeleteSpecificationItem();
    }

    private void tsbEdit_Click(object sender, EventArgs e)
    {
      EditSpecificationItem();
    }

    private void AuctionForm_Shown(object sender, EventArgs e)
    {
      // Empties the grid's context menu every time the form is shown.
      tecItems.ContextMenuGrid.Items.Clear();
    }
  }
}
