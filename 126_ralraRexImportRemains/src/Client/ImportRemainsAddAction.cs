/*
 * Grid actions for import-remains documents: each Execute hands the selected row's document to an
 * ImportRemainsController, and each IsEnabled decides availability from the row and its
 * DOCUMENT_STATE column. Add, edit and copy open the document through the controller's Edit in the
 * matching mode. Process, unprocess, delete and restore pass only the row's guid to the controller
 * and then refresh that row so the grid shows its new state. SAVE enables process and delete, PROC
 * enables unprocess and lot movements, and DEL enables restore.
 */
using System.Data;
using ralraRex.MetaData.Core;

using ralraRex.ImportRemains.Client;
using ralraRex.MetaData.Client;

namespace ralraRex.ImportRemains.Client
{
	/// <summary>
	/// Плагин для добавления документа ввода остатков
	/// </summary>
	public class ImportRemainsAddAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ImportRemainsController c = new ImportRemainsController(gridController);
			// Add stays enabled even with no row selected, because the controller's Load ignores
			// the row's guid in Add mode and asks for Guid.Empty.
			c.Edit(new DataRowItem(gridController, row), EEditMode.Add);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}
	}
	
	/// <summary>
	/// Плагин для редактирования документа ввода остатков
	/// </summary>
	public class ImportRemainsEditAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ImportRemainsController c = new ImportRemainsController(gridController);
			c.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
	
	/// <summary>
	/// Плагин для копирования документа ввода остатков
	/// </summary>
	public class ImportRemainsCopyAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ImportRemainsController c = new ImportRemainsController(gridController);
			// In Copy mode the controller's Load passes true as the business layer's copy flag for
			// the selected document's guid.
			c.Edit(new DataRowItem(gridController, row), EEditMode.Copy);
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null;
		}
	}
	
	/// <summary>
	/// Плагин для проведения документа ввода остатков
	/// </summary>
	public class ImportRemainsProcAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			// Only the guid is needed here, so no grid controller is given to the constructor.
			ImportRemainsController c = new ImportRemainsController();
			c.Proc(gridController.RowGuid(row));
			
			// The row is refreshed after the call returns, including when processing was skipped
			// because validation failed.
			gridController.RefreshRow(gridController.RowGuid(row));
			
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// The state is compared as a string, so any value other than exactly SAVE disables
			// processing.
			return row != null && Utils.GetString(row["DOCUMENT_STATE"]) == "SAVE";
		}
	}

	/// <summary>
	/// Плагин для отмены проведения документа ввода остатков
	/// </summary>
	public class ImportRemainsUnProcAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ImportRemainsController c = new ImportRemainsController();
			c.UnProc(gridController.RowGuid(row));
			
			gridController.RefreshRow(gridController.RowGuid(row));
			
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null && Utils.GetString(row["DOCUMENT_STATE"]) == "PROC";
		}
	}
	/// <summary>
	/// удаляет
	/// </summary>
	public class ImportRemainsDelAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ImportRemainsController c = new ImportRemainsController();
			c.Del(gridController.RowGuid(row));
			
			gridController.RefreshRow(gridController.RowGuid(row));
			
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			// Deletion needs the same SAVE state as processing, so a processed document has to be
			// unprocessed before it can be deleted.
			return row != null && Utils.GetString(row["DOCUMENT_STATE"]) == "SAVE";
		}
	}
	/// <summary>
	/// восстанавливает
	/// </summary>
	public class ImportRemainsRestoreAction : IPluginGridAction
	{
		public void Execute(IGridController gridController, DataRow row)
		{
			ImportRemainsController c = new ImportRemainsController();
			c.Restore(gridController.RowGuid(row));
			
			gridController.RefreshRow(gridController.RowGuid(row));
			
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return row != null && Utils.GetString(row["DOCUMENT_STATE"]) == "DEL";
		}
	}

	public class StoreMovementAction : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			PluginFormView view = AppManager.GetPluginView("LOT_MOVEMENT");
			// 30 is the same document type id that the controller's store feature reports, and it
			// is paired here with the selected document's guid.
			view.Grid().SetParameterValue("@ID_TABLE", 30);
			view.Grid().SetParameterValue("@ID_DOCUMENT", gridController.RowGuid(row));
			view.SelectMode = ESelectMode.Multi;
			view.ShowDialog();
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			string state = Utils.GetString(row, "DOCUMENT_STATE");
			return row!=null && state == "PROC" ;
		}

		#endregion
	}


	/// <summary>
	/// Execute does nothing. ImportRemainsSecurity looks for a grid action whose type name ends
	/// with this class's name, and the permission on that action decides the controller's
	/// DisableVATChange flag.
	/// </summary>
	public class DisableVATChange : IPluginGridAction
	{
		#region IPluginGridAction Members

		public void Execute(IGridController gridController, DataRow row)
		{
			
		}

		public bool IsEnabled(IGridController gridController, DataRow row)
		{
			return true;
		}


		#endregion
	}
}
