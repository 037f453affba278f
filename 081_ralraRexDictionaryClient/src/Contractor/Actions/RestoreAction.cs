/*
 * Restores a deleted contractor after the user confirms, using the same CONTRACTOR_BL.Delete call
 * as DeleteAction with the flag false, and refreshes its row. Errors are logged rather than
 * thrown. The action is offered only for rows whose DATE_DELETED is set and that pass
 * ContractorSecurity.CanRestoreContractor.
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
    class RestoreAction : PluginAction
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
                    DialogResult result =
                        Logger.Ask( "Вы действительно хотите восстановить текущего контрагента?" );
                    if ( result == DialogResult.Yes )
                    {
                        long id_contractor = gridController.RowId( row );

                        CONTRACTOR_BL bl = ( CONTRACTOR_BL )BLProvider.Instance.GetBL( typeof( CONTRACTOR_BL ) );
                        if ( bl != null )
                        {
                            // false reverses the deletion done by DeleteAction's call with true.
                            bl.Delete( id_contractor, false );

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
            // Any DATE_DELETED other than DateTime.MinValue marks the row deleted, the opposite
            // condition to DeleteAction; the editing permission is checked only for such rows.
            DateTime dt_delete = Utils.GetDate( row, "DATE_DELETED" );
            bool isDelete = dt_delete != DateTime.MinValue;
            return row != null && isDelete && ContractorSecurity.CanRestoreContractor( gridController, row );
        }
    }
}
