/*
 * Toolbar actions for the storage-condition dictionary. The nested standard actions each bind a
 * generic dictionary add, delete, edit, restore or copy action to a new
 * StorageConditionDictionaryConfiguration. The public actions link or unlink a storage condition
 * to the goods selected in the form's first grid, or toggle the display of deleted rows. The goods
 * actions share one pattern: read ID_GOODS_GLOBAL from that grid's selected row, call the matching
 * STORAGE_CONDITION_BL method obtained from BLProvider, show any exception in a dialog, then
 * refresh the grid controller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Tools.DictionaryActions;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Common;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using System.Windows.Forms;
using Logger = ralraRex.Common.Logger;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.Client.StorageCondition
{
	/// <summary>
	/// Определения методов, перемещаемых через панель инструментов.
	/// </summary>
	class Actions
	{
		public Actions()
		{
		}

		#region Стандартные действия

		#region Добавление объекта

		/// <summary>
		/// Each standard action builds its own configuration instance, so no action shares
		/// another's cached business logic object.
		/// </summary>
		private class AddAction : DictionaryAddAction
		{
			public AddAction()
				: base(new StorageConditionDictionaryConfiguration())
			{
			}
		}

		#endregion

		#region Удаление объекта

		private class DeleteAction : DictionaryDeleteAction
		{
			public DeleteAction()
				: base(new StorageConditionDictionaryConfiguration())
			{
			}
		}

		#endregion

		#region Редактирование объекта

		private class EditAction : DictionaryEditAction
		{
			public EditAction()
				: base(new StorageConditionDictionaryConfiguration())
			{
			}
		}

		#endregion

		#region Восстановление объекта

		private class RestoreAction : DictionaryRestoreAction
		{
			public RestoreAction()
				: base(new StorageConditionDictionaryConfiguration())
			{
			}
		}

		#endregion

		#region Копирование объекта

		private class CopyAction : DictionaryCopyAction
		{
			public CopyAction()
				: base(new StorageConditionDictionaryConfiguration())
			{
			}
		}

		#endregion

		#endregion

		#region GoodsStorageCondition

		public class AddGoodsStorageConditionAction : PluginAction
		{
			public override void Execute(IGridController gridController, DataRow row)
			{
				// The goods come from the selected row of the form's first grid, not from the row
				// argument passed to this action.
				DataRow drGoodsGlobal = gridController.PluginForm.Grid(0).SelectedRow();
				if (drGoodsGlobal == null)
					return;

				var melGoodsGlobal = Utils.GetGuid(drGoodsGlobal, "ID_GOODS_GLOBAL");
				// An empty goods id ends the action before the selection dialog opens.
				if (melGoodsGlobal == Guid.Empty) return;

				// The using block disposes the selection view on every exit path, including the
				// early return after a cancelled dialog.
				using (var pluginView = AppManager.GetPluginView("STORAGE_CONDITION"))
				{
					pluginView.SelectMode = ESelectMode.Single;
					pluginView.ShowDialog();
					// When SelectResult is false, nothing is saved and the grid is not refreshed.
					if (!pluginView.SelectResult) return;

					// An empty id means no storage condition was picked, so both the save and the
					// refresh are skipped.
					Guid idSc = pluginView.Grid(0).RowGuid();
					if (idSc != Guid.Empty)
					{
						try
						{
							var bl = (STORAGE_CONDITION_BL)BLProvider.Instance.GetBL(typeof(STORAGE_CONDITION_BL));
							bl.SaveGoodsStorageCondition(melGoodsGlobal, idSc);
						}
						catch (Exception ex)
						{
							// Failures are shown to the user and not rethrown, so the refresh
							// below still runs.
							Logger.ShowDialog(ex);
						}

						gridController.RefreshData();
					}
				}
			}

			public override bool IsEnabled(IGridController gridController, DataRow row)
			{
				return true;
			}
		}

		public class DeleteGoodsStorageConditionAction : PluginAction
		{
			public override void Execute(IGridController gridController, DataRow row)
			{
				DataRow drGoodsGlobal = gridController.PluginForm.Grid(0).SelectedRow();
				if (drGoodsGlobal == null)
					return;

				var melGoodsGlobal = Utils.GetGuid(drGoodsGlobal, "ID_GOODS_GLOBAL");
				if (melGoodsGlobal == Guid.Empty) return;

				// The storage condition is read from the row argument here, not chosen through a
				// dialog as in the add action.
				var idStorageGlobal = Utils.GetGuid(row, "ID_STORAGE_CONDITION_GLOBAL");
				
				try
				{
					var bl = (STORAGE_CONDITION_BL)BLProvider.Instance.GetBL(typeof(STORAGE_CONDITION_BL));
					bl.DeleteGoodsStorageCondition(melGoodsGlobal, idStorageGlobal);
				}
				catch (Exception ex)
				{
					Logger.ShowDialog(ex);
				}

				// The refresh runs even when the delete call failed.
				gridController.RefreshData();
			}

			public override bool IsEnabled(IGridController gridController, DataRow row)
			{
				return true;
			}
		}

		public class RestoreGoodsStorageConditionAction : PluginAction
		{
			public override void Execute(IGridController gridController, DataRow row)
			{
				// Unlike the delete action, this one checks for a missing row before it looks up
				// the goods.
				if (row == null) return;

				DataRow drGoodsGlobal = gridController.PluginForm.Grid(0).SelectedRow();
				if (drGoodsGlobal == null)
					return;

				var melGoodsGlobal = Utils.GetGuid(drGoodsGlobal, "ID_GOODS_GLOBAL");
				if (melGoodsGlobal == Guid.Empty) return;

				var idStorageGlobal = Utils.GetGuid(row, "ID_STORAGE_CONDITION_GLOBAL");

				try
				{
					var bl = (STORAGE_CONDITION_BL)BLProvider.Instance.GetBL(typeof(STORAGE_CONDITION_BL));
					bl.RestoreGoodsStorageCondition(melGoodsGlobal, idStorageGlobal);
				}
				catch (Exception ex)
				{
					Logger.ShowDialog(ex);
				}

				gridController.RefreshData();
			}

			public override bool IsEnabled(IGridController gridController, DataRow row)
			{
				return true;
			}
		}

		#endregion

		#region Показать/скрыть удаленные

		public class ShowDeleted : IPluginGridAction
		{
			public void Execute(IGridController gridController, DataRow row)
			{
				// The grid's @SHOW_DELETED parameter is read, inverted and written back, and the
				// RefreshData call at the end reloads the grid with the new value.
				bool showDeleted = Utils.GetBool(gridController.GetParameterValue("@SHOW_DELETED"));
				gridController.SetParameterValue("@SHOW_DELETED", !showDeleted);

				// The cast requires the concrete GridController, which exposes the tool strip that
				// holds this action's button.
				ToolStrip toolStrip = ((GridController)gridController).GridControlPanel.ToolStrip;
				string controllerName = this.GetType().FullName;
				// The button is found by comparing the type name in its MetaActionPluginGrid tag
				// with this class's full name. Only the first match is relabelled.
				foreach (ToolStripItem item in toolStrip.Items)
				{
					if (item.Tag != null && item.Tag is MetaActionPluginGrid)
					{
						string actionControllerName = ((MetaActionPluginGrid)item.Tag).NetType.TypeName;
						if (!String.IsNullOrEmpty(actionControllerName) && actionControllerName.Equals(controllerName))
						{
							// The caption is chosen from showDeleted, the value read before the
							// toggle.
							item.Text = showDeleted ? "Показать удаленные" : "Скрыть удаленные";
							break;
						}

					}

				}

				gridController.RefreshData();
			}
			public bool IsEnabled(IGridController gridController, DataRow row) { return true; }
		}

		#endregion



	}
}
