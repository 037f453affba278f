/*
 * Grid actions for goods. They open the goods form in a given mode, move or copy selected goods
 * into a group, delete goods, and remove goods from the current group. The group actions find the
 * GoodsGroupPanel through Global and use its current CatalogId and tree. ToGroupAction and
 * DeleteFromGroupAction each act once for the whole selection. ToGroupAction ignores calls whose
 * row is not the first selected row. DeleteFromGroupAction keeps a countdown in a grid parameter
 * that skips the calls following a deletion.
 */
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client.Component;
using ralraRex.Dictionary.Client.Contractor;
using ralraRex.Interfaces;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Client.Goods.GoodsGroup;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Common;
using EEditMode = ralraRex.Interfaces.EEditMode;
using Logger = ralraRex.MetaData.Core.Logger;
using Utils = ralraRex.MetaData.Core.Utils;
namespace ralraRex.Dictionary.Client.Actions.Goods
{
  /// <summary>
  /// Действие открытия окна редактирования товара
  /// </summary>
  public class GoodsFormEditAction : PluginAction
  {
    /// <summary>
    /// Fixed for each instance, it decides the form mode passed to InitForm and the checks
    /// IsEnabled applies. AddAction, CopyAction and EditAction only set this value.
    /// </summary>
    private EEditMode editMode;
    
    public GoodsFormEditAction( EEditMode editMode )
    {
        
      this.editMode = editMode;
    }

    #region IPluginEditGridAction Members

    /// <summary>
    /// The grid is refreshed when the form closed with OK or had already saved, so a save followed
    /// by Cancel still shows. The edited item's row is reselected in every case.
    /// </summary>
    public override void Execute( IGridController gridController, DataRow row )
    {
        using( GoodsFormDict frm = new GoodsFormDict() )
        {
            frm.InitForm( gridController, editMode );
            frm.ShowDialog( (Form)gridController.PluginForm );
            if( frm.DialogResult == DialogResult.OK || frm.IsSaved )
            {
                gridController.RefreshData();
            }
            gridController.SelectRowById(frm.EditedItem.ID_GOODS);
        }
    }

    #endregion

    #region Методы IPluginGridAction Members

    public override bool IsEnabled( IGridController gridController, DataRow row )
    {
      // A CatalogId of -1 on the plugin form disables every mode.
      if (gridController.PluginForm.CatalogId == -1)
        return false;
      switch( editMode )
      {
        case EEditMode.View:
          return true;
        case EEditMode.Edit:
        case EEditMode.Copy:
          // Edit and Copy need a current row whose DATE_EXCLUDED reads as DateTime.MinValue
          // through Utils.GetDate.
          if( row == null )
            return false;
          else
          {
            DateTime d = Utils.GetDate( row, "DATE_EXCLUDED" );
            return d == DateTime.MinValue;
          }
        case EEditMode.Add:
          return true;
        default:
          // A mode not handled above throws instead of returning false.
          throw new Exception( string.Format( "Метод IsEnabled() не определён для режима {0}!", editMode ) );
      }
    }

    #endregion
  }

    /// <summary>
    /// Действие открытия окна добавления товара
    /// </summary>
    public class AddAction : GoodsFormEditAction
    {
        public AddAction()
            : base(EEditMode.Add)
        {
        }
    }
    /// <summary>
    /// Перемещение или напирование товаров в группу с видом дерева и поиска среди групп.
    /// </summary>
    class ToGroupAction : PluginAction
    {
      /// <summary>
      /// True moves goods out of the current group and false copies them. Execute may still turn a
      /// move into a copy.
      /// </summary>
      private bool move = true;
    
      public ToGroupAction( bool doMove )
      {
        move = doMove;
      }

      /// <summary>
      /// A move needs a group panel with a specific group selected, meaning a CatalogId other than
      /// 0. A copy needs only a current row.
      /// </summary>
      public override bool IsEnabled( IGridController grid, DataRow row )
      {
        if( move ) // перемещение
        {
          GoodsGroupPanel pnl = Global.FindGoodsGroupPanel( grid );

          return pnl != null && pnl.CatalogId != 0;
        }
        else // копирование
          return row != null;
      }

      public override void Execute( IGridController grid, DataRow row )
      {
        // Проверить а всежели выделенных строк не будет перенаправление действия на первую выделенную строку
        List<DataRow> list = grid.SelectedRows();

        // Only the call for the first selected row does the work for the whole selection. Calls
        // for the other selected rows return at once.
        if( list.Count > 0 && !ReferenceEquals( row, list[0] ) )
          return;

        GoodsGroupPanel pnl = Global.FindGoodsGroupPanel( grid );

        if( pnl == null )
          return;

        using( SelectCatalogWithFind frm = new SelectCatalogWithFind() )
        {
          frm.Initialize( ( new GOODS_GROUP_BL() ).DataTableForTreeGoods( false ) );
          frm.Text = "Перемещение в группу";
          frm.ShowDialog();
          if( frm.DialogResult != DialogResult.OK )
            return;
          if( frm.CatalogItem == null )
            return; // нет выбранной группы
          if( frm.CatalogItem.Id == pnl.CatalogId )
            return; // выделена та же группа

          // Stops when the chosen group is an ancestor of the current group's node.
          if( Global.IsParent( pnl.TreeView.SelectedNode, ( (ContractorGroupTreeControl)pnl.Control ).FindNodeById( frm.CatalogItem.Id ) ) )
            return; // выделена родительская группа

          // При недоступности перемещения в группу, заменить перемещение на копирование
          bool doMove = move;
          if( doMove )
            doMove = !Global.IsChild( pnl.TreeView.SelectedNode, ( (ContractorGroupTreeControl)pnl.Control ).FindNodeById( frm.CatalogItem.Id ) );

          if( MessageBox.Show( ( doMove ? "Переместить" : "Копировать" ) + " выделенные товары в группу \"" + frm.CatalogItem.Name + "\" ?", "Подтверждение",
            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning ) != DialogResult.Yes )
            return;

          pnl.Control.Text = "Группа товаров";

          // The entry with Id 0 is refused with an info message.
          if( frm.CatalogItem.Id == 0 )
          {
            Logger.ShowInfo( "Невозможно добавить товар в общую группу. Выберите конкретную группу" );
            return;
          }

          GOODS_2_GROUP_BL goods2Group = new GOODS_2_GROUP_BL();
          // The current group is passed as the source only when moving, and 0 is passed for a
          // copy. The tree then selects the target group before the grid reloads.
          goods2Group.Save( list, frm.CatalogItem.Id,
            doMove ? pnl.CatalogId : 0 );
          ( (ContractorGroupTreeControl)pnl.Control ).SelectedNodeById( frm.CatalogItem.Id );

          grid.RefreshData();
        }
      }
    }

    /// <summary>
    /// Добавление товара в группу с видом дерева и поиска среди групп.
    /// </summary>
    class AddToGroupAction : ToGroupAction
    {
      public AddToGroupAction()
        : base( false )
      {
      }
    }

    /// <summary>
    /// Действие открытия окна копирования товара с сервера
    /// </summary>
    public class CopyAction : GoodsFormEditAction
    {
        public CopyAction()
            : base(EEditMode.Copy)
        {
        }
    }

    /// <summary>
    /// Действие удаления товара с сервера
    /// </summary>
    public class DeleteAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
          try
          {
            // Nothing happens without a current row and a Yes answer. Exceptions from the delete
            // are reported through Logger.Exception and not rethrown.
            if (row != null && Logger.Ask( "Вы действительно хотите удалить текущую номенклатуру?" ) == DialogResult.Yes)
            {
              long id = gridController.RowId( row );
              (( ralraRex.Dictionary.Server.GOODS_BL )( ralraRex.Common.BLProvider.Instance.GetBL( typeof( ralraRex.Dictionary.Server.GOODS_BL ) ) )).Delete(id, true);

              gridController.RefreshData();
            }
          }
          catch ( Exception e )
          {
            Logger.Exception( e );
          }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
          if (gridController.PluginForm.CatalogId == -1)
            return false;
          else
          {
            // Deletion is offered only for rows whose DATE_EXCLUDED is DBNull.
            return (row != null 
                && row["DATE_EXCLUDED"] is DBNull
                );
          }
        }
    }

    /// <summary>
    /// Действие исключения товара(ов) из группы
    /// </summary>
    class DeleteFromGroupAction : PluginAction
    {
      /// <summary>
      /// Grid parameter key that holds how many further calls to skip after a deletion.
      /// </summary>
      private const string _PARAMETER_KEY = "ralraRex.Dictionary.Client.Actions.Goods.DeleteFromGroupAction.INDEX_EXECUTED";

      public override bool IsEnabled(IGridController grid, DataRow row)
      {
        GoodsGroupPanel pnl = Global.FindGoodsGroupPanel(grid);
        return (row != null && pnl != null && pnl.CatalogId != 0);
      }

      public override void Execute(IGridController grid, DataRow row)
      {
        GoodsGroupPanel pnl = Global.FindGoodsGroupPanel(grid);
        if( pnl == null || pnl.CatalogId == 0 )
          return;

        // Countdown example: after a deletion with three selected rows the value is 2. The next
        // two calls decrement it to 1 and 0 and return without asking, and the call after that
        // prompts again.
        int? counter = ( int? )grid.GetParameterValue( _PARAMETER_KEY );
        if( counter != null && counter > 0 )
        {
          grid.SetParameterValue( _PARAMETER_KEY, counter.Value - 1 );
          return;
        }

        if( MessageBox.Show( "Удалить выделенные товары из текущей группы ?", "Подтверждение",
          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning ) == DialogResult.Yes )
        {
          GOODS_2_GROUP_BL goods2Group = new GOODS_2_GROUP_BL();
          goods2Group.Delete( grid.SelectedRows(), pnl.CatalogId );
          // The count is taken after the delete and before RefreshData.
          grid.SetParameterValue( _PARAMETER_KEY, grid.SelectedRows().Count - 1 );
          grid.RefreshData();
        }
      }
    }

    /// <summary>
    /// Действие открытия окна редактирования товара
    /// </summary>
    public class EditAction : GoodsFormEditAction
    {
        public EditAction()
            : base( EEditMode.Edit )
        {
        }
    }

}
