/*
 * Removes the selected contractors from the group selected in the group panel and from that
 * group's child groups, by deleting their link records. Execute and IsEnabled both use
 * IsEnabledRow, so Execute skips rows that the enable check would refuse. After the deletions each
 * row that had links is refreshed, then the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client.Component;
using System.Collections;
using ralraRex.Common;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    class DeleteFromGroupAction : PluginAction
    {
        /// <summary>
        /// Действие при вызове команды.
        /// </summary>
        /// <param name="gridController">Контрол представления сетки.</param>
        /// <param name="row">Выбранная строка.</param>
        public override void Execute( IGridController gridController, DataRow row )
        {
            List<DataRow> selectedRows = gridController.SelectedRows();
            if ( selectedRows.Count == 0 )
                return;

            CONTRACTOR_BL bl = ( CONTRACTOR_BL )BLProvider.Instance.GetBL( typeof( CONTRACTOR_BL ) );
            if ( bl == null )
                return;

            CONTRACTOR_GROUP_BL bl_group = ( CONTRACTOR_GROUP_BL )BLProvider.Instance.GetBL( typeof( CONTRACTOR_GROUP_BL ) );

            CONTRACTOR_2_CONTRACTOR_GROUP_BL bl_c2g = ( CONTRACTOR_2_CONTRACTOR_GROUP_BL )BLProvider.Instance.GetBL( typeof( CONTRACTOR_2_CONTRACTOR_GROUP_BL ) );

            ContractorGroupPanel pnl = null;
            // No break here, so if the form holds several panels the last one is used.
            foreach ( IPluginComponent item in gridController.PluginForm.ComponentList )
            {
                if ( item is ContractorGroupPanel )
                    pnl = ( ContractorGroupPanel )item;
            }

            if ( pnl == null )
            {
				Logger.ShowInfo("Не найден дерево 'Группа Контрагентов'");

                return;
            }

            foreach ( DataRow row1 in selectedRows )
            {
                // Rows failing the per-row check are skipped even when other selected rows enabled
                // the action.
                if ( !IsEnabledRow( gridController, row1 ) ) continue;

                long id = gridController.RowId( row1 );

                var c = bl.Load( gridController.RowId( row1 ) ) as CONTRACTOR;

                if ( c == null ) continue;
                // Builds a filter over the selected node and its Children; for contractor 40, node
                // 12 and children 15 and 17 it reads ID_CONTRACTOR =40 AND ID_CONTRACTOR_GROUP  in
                // (12, 15, 17). Format "0" writes each id as a plain integer.
                ArrayList a = bl_c2g.List( "ID_CONTRACTOR =" + c.ID_CONTRACTOR + " AND ID_CONTRACTOR_GROUP  in (" + string.Join( ", ", new[] { pnl.CatalogId }.Concat( pnl.Children ).Select( x => x.ToString( "0" ) ).AsEnumerable() ) + ")" );
                if ( a.Count < 1 ) continue;

                // Each link record is deleted on its own; other list items are ignored.
                foreach ( object item in a )
                {
                    if ( item is CONTRACTOR_2_CONTRACTOR_GROUP )
                        bl_c2g.Delete( ( item as CONTRACTOR_2_CONTRACTOR_GROUP ).ID_CONTRACTOR_2_CONTRACTOR_GROUP, true );
                }


                gridController.RefreshRow( id );
            }
            // The panel is reloaded once after all rows, so its counts reflect every removal.
            pnl.RefreshDataFull();
            pnl.RefreshPlugin();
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
            // Enabled when at least one selected row passes IsEnabledRow; the row argument itself
            // is not used.
            List<DataRow> selectedRows = gridController.SelectedRows();

            foreach ( DataRow row1 in selectedRows )
            {
                if ( IsEnabledRow( gridController, row1 ) )
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Является ли действие доступным для указанной строки.
        /// </summary>
        /// <param name="gridController">Контрол представления.</param>
        /// <param name="row">Выбранная строка.</param>
        bool IsEnabledRow( IGridController gridController, DataRow row )
        {
            // A row needs a non-empty SYSTEM_GROUPS value and CanRemoveFromGroup, which queries
            // the database for the self contractor on each call.
            long id_contractor = gridController.RowId( row );
            ContractorSystemGroup[] groups = ContractorSecurity.ContractorInSystemGroups( Utils.GetString( row, "SYSTEM_GROUPS" ) );
            return row != null && groups.Length > 0 && ContractorSecurity.CanRemoveFromGroup( gridController, id_contractor );
        }
    }
}
