/*
 * Generic delete action: it calls Delete with true on the configured business logic for the
 * selected row's id, then refreshes only that row.
 */
using ralraRex.MetaData.Core;
using System;
using System.Data;

namespace ralraRex.Dictionary.Client.Tools.DictionaryActions
{
    /// <summary>
    /// Действие удаления записи в справочнике
    /// </summary>
    internal class DictionaryDeleteAction : DictionaryBaseAction
    {
        public DictionaryDeleteAction(DictionaryActionConfiguration c) :
            base(c)
        { }

        public override void Execute(IGridController gridController, DataRow row)
        {
            if (row != null)
            {
                long Id = gridController.RowId(row);
                Configuration.BusinessLogicInterface.Delete(Id, true);
                gridController.RefreshRow(Id);
            }
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only while DATE_DELETED is DBNull; DictionaryRestoreAction uses the opposite
            // test and passes false.
            return row != null && (row["DATE_DELETED"] is DBNull);
        }
    }
}
