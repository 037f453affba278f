/*
 * Connects a document grid to the return-to-buyer business logic by handling refresh, save,
 * navigation and read-only queries raised by a document form. Each handler reads the incoming
 * event arguments, calls the grid controller or the business-logic object given to the
 * constructor, and writes its answer back into the same arguments. Most grid work is skipped once
 * the grid controller is null or its form is disposed. The one exception is the business-logic
 * call on save, which happens first and does not depend on the grid.
 */
using System;
using ralraRex.ActReturnBuyerPlugin.BusinessObjects;
using ralraRex.ActReturnBuyerPlugin.Client.EventArgs;
using ralraRex.ActReturnBuyerPlugin.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Windows.Forms;

namespace ralraRex.ActReturnBuyerPlugin.Client
{
  class ActListController
  {
    private IGridController gridController;
    private MV_ACT_RETURN_TO_BUYER_BL businessLogicInterface;

    public ActListController(IGridController gridController, MV_ACT_RETURN_TO_BUYER_BL iarb)
    {
      this.GridController = gridController;
      this.BusinessLogicInterface = iarb;
    }

    public IGridController GridController
    {
      get { return this.gridController; }
      private set { this.gridController = value; }
    }

    public MV_ACT_RETURN_TO_BUYER_BL BusinessLogicInterface
    {
      get { return this.businessLogicInterface; }
      private set { this.businessLogicInterface = value; }
    }

    /// <summary>
    /// Does nothing when no refresh is requested or the grid is gone. A new document is not in the
    /// grid yet, so the whole grid is reloaded before SelectRowById can find its row. An existing
    /// document needs only its own row refreshed.
    /// </summary>
    public void OnRefreshData(object sender, RefreshDataEventArgs e)
    {
      if (!e.NeedRefresh)
        return;

      if (this.GridController.IsNullOrPluginFormDisposed())
        return;

      if (e.IsNewDocument)
      {
        this.GridController.RefreshData();

        this.GridController.SelectRowById(e.RowId);
      }
      else
      {
        this.GridController.RefreshRow(e.RowId);
      }
    }
   
    /// <summary>
    /// Chooses the insert or update path from the New flag. Both paths set Saved to true only after
    /// the business-logic call returns.
    /// </summary>
    public void OnSaveDocument(Object sender, SaveEventArgs sea)
    {
      if (sea.New)
      {
        this.OnSaveNewDocument(sender, sea);
      }
      else
      {
        this.OnUpdateDocument(sender, sea);
      }
    }

    /// <summary>
    /// If the grid is gone, nea.Document is left as it was.
    /// </summary>
    public void OnNextDocument(object sender, NextEventArgs nea)
    {
      if (this.gridController.IsNullOrPluginFormDisposed())
        return;

      this.MoveGridPosition(nea);

      // The selection is read only after it has moved, so the loaded document is the neighbour. If
      // the direction is neither Forward nor Backward, the current document is loaded again.
      long documentRowId = this.GridController.RowId(GridController.SelectedRow());
      nea.Document = this.BusinessLogicInterface.GetDocument(documentRowId);
    }

    public void OnQueryReadOnly(object sender, QueryReadOnlyEventArgs qroea)
    {
      qroea.IsReadOnly = IsReadOnlyDocument(qroea.Document);
    }
    
    public void OnQueryNavigation(object sender, QueryNavigationEventArgs qnea)
    {
      // Both flags come out false when the grid is gone, which disables navigation in either
      // direction.
      qnea.HasNext = !this.gridController.IsNullOrPluginFormDisposed() && !this.GridController.IsLastItem;
      qnea.HasPrevious = !this.gridController.IsNullOrPluginFormDisposed() && !this.GridController.IsFirstItem;
    }

    private void MoveGridPosition(NextEventArgs nea)
    {
      if (this.gridController.IsNullOrPluginFormDisposed())
        return;

      switch (nea.Direction)
      {
        case NextEventArgs.EDirection.Forward:
          this.GridController.NextItem();
          break;

        case NextEventArgs.EDirection.Backward:
          this.GridController.PrevItem();
          break;
      }
    }

    /// <summary>
    /// Imported and deleted documents are read-only. Any other state, such as NEW, stays editable.
    /// </summary>
    private bool IsReadOnlyDocument(MV_ACT_RETURN_TO_BUYER document)
    {
      return document.DOC_STATE == EDocumentState.IMPORTED || document.DOC_STATE == EDocumentState.DELETED;
    }

    /// <summary>
    /// A new document gets folder 0 and the current user as both editor and creator. The object
    /// returned by SaveNewDocument replaces the one in the arguments.
    /// </summary>
    private void OnSaveNewDocument(Object sender, SaveEventArgs sea)
    {
      MV_ACT_RETURN_TO_BUYER document = sea.Document;
      document.ID_FOLDER = 0;
      document.ID_USER_DATA = SecurityContextEx.ID_USER;
      document.ID_USER_DATA_CREATED = SecurityContextEx.ID_USER;

      sea.Document = this.BusinessLogicInterface.SaveNewDocument(document);
      sea.Saved = true;
    }

    /// <summary>
    /// Unlike the insert path, the creating user is left untouched. The grid row is refreshed by
    /// the ID of the document sent to UpdateDocument, not the returned one.
    /// </summary>
    private void OnUpdateDocument(Object sender, SaveEventArgs sea)
    {
      MV_ACT_RETURN_TO_BUYER document = sea.Document;
      document.ID_FOLDER = 0;
      document.ID_USER_DATA = SecurityContextEx.ID_USER;

      sea.Document = this.BusinessLogicInterface.UpdateDocument(document);
      
      if(!this.gridController.IsNullOrPluginFormDisposed())
      {
        this.GridController.RefreshRow(document.ID_ACT_RETURN_TO_BUYER);
      }

      sea.Saved = true;
    }
  }
}
