/*
 * Generic restore action that mirrors DictionaryDeleteAction: it calls Delete with false for the
 * selected row's id and refreshes only that row.
 */
using ralraRex.MetaData.Core;
using System;
using System.Data;

namespace ralraRex.Dictionary.Client.Tools.DictionaryActions
{
    /// <summary>
    /// Действие восстановления записи в справочнике
    /// </summary>
    internal class DictionaryRestoreAction : DictionaryBaseAction
    {
        public DictionaryRestoreAction(DictionaryActionConfiguration c) :
            base(c)
        { }

        public override void Execute(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                long Id = gridController.RowId(row);
                Configuration.BusinessLogicInterface.Delete(Id, false);
                gridController.RefreshRow(Id);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only when DATE_DELETED holds a value, the opposite of the delete action's
            // test.
            return row != null && !(row["DATE_DELETED"] is DBNull);
        }
    }
}
