/*
 * Deletes the contractor in the selected row after the user confirms, then refreshes that row in
 * the grid. Errors from confirming, getting the business logic or deleting are logged rather than
 * thrown. The action is offered only for rows not yet deleted that pass
 * ContractorSecurity.CanDeleteContractor.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using System.Windows.Forms;
using ralraRex.Common;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    class DeleteAction : PluginAction
    {
        /// <summary>
        /// Действие при вызове команды.
        /// </summary>
        /// <param name="gridController">Контрол представления сетки.</param>
        /// <param name="row">Выбранная строка.</param>
        public override void Execute( IGridController gridController, DataRow row )
        {
            try
            {
                if ( row != null )
                {
                    DialogResult result = Logger.Ask( "Вы действительно хотите удалить текущего контрагента?" );
                    if ( result == DialogResult.Yes )
                    {
                        long id_contractor = gridController.RowId( row );

                        // Execution stops quietly when the provider returns no CONTRACTOR_BL.
                        CONTRACTOR_BL bl = ( CONTRACTOR_BL )BLProvider.Instance.GetBL( typeof( CONTRACTOR_BL ) );
                        if ( bl != null )
                        {
                            // true selects deletion, while RestoreAction passes false to the same
                            // call; the row is then refreshed in place by its id.
                            bl.Delete( id_contractor, true );

                            gridController.RefreshRow( id_contractor );
                        }
                    }
                }
            }
            catch ( Exception ex )
            {
                Logger.Exception( ex );
            }
        }

        /// <summary>
        /// Разрешает действие.
        /// </summary>
        /// <param name="gridController">Контрол представления сетки.</param>
        /// <param name="row">Выбранная строка.</param>
        /// <returns>
        /// true- действие доступно
        /// false - действие запрещено
        /// </returns>
        public override bool IsEnabled( IGridController gridController, DataRow row )
        {
            // A DATE_DELETED that Utils.GetDate returns as DateTime.MinValue means not deleted.
            // The && order runs the security checks, which query the database, only for rows not
            // deleted.
            DateTime dt_delete = Utils.GetDate( row, "DATE_DELETED" );
            bool isDelete = dt_delete != DateTime.MinValue;
            return row != null && !isDelete && ContractorSecurity.CanDeleteContractor( gridController, row );
        }
    }
}
