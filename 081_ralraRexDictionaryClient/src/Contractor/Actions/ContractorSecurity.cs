/*
 * Decides whether contractor and contractor-group actions in the grid are allowed. It uses
 * per-system-group permissions and the node selected in the group panel. Each system group
 * (CLIENT, LPU, DISTRIBUTOR, Custom) is tied to a marker action class.
 * ContractorSystemGroupActionSecurity.Create finds that class among the grid's actions and asks
 * the security context about its id, and ContractorSecurity keeps the results per group in a
 * static list. Most Can* methods combine those entries with the selected panel node, the
 * contractor's system groups (from the SYSTEM_GROUPS column or a stored procedure) and database
 * checks for the self contractor. ContractorGroupTable uses the same entries to filter the group
 * hierarchy a stored procedure returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Security;
using ralraRex.MetaData.Server;
using ralraRex.Common;

namespace ralraRex.Dictionary.Client.Contractor.Actions
{
    public class ContractorSecurity
    {
        /// <summary>
        /// Process-wide cache of permission entries shared by every controller; entries are only
        /// added, never replaced or removed, so a permission is read from the security context once
        /// per group.
        /// </summary>
        static List<ContractorSystemGroupActionSecurity> secList = new List<ContractorSystemGroupActionSecurity>();

        /// <summary>
        /// Looks the group up in the cache and otherwise builds the entry through Create; the
        /// controller plays no part in the lookup, so whichever controller first asks about a group
        /// fixes the entry later callers get.
        /// </summary>
        static ContractorSystemGroupActionSecurity GetActionSecurity( IGridController controller, ContractorSystemGroup group )
        {
            // The check compares Group, and Create stores Unknown when no matching action is
            // found, so such a group never matches here; its entry is created on every call
            // but not added.
            ContractorSystemGroupActionSecurity sec = secList.Find( delegate( ContractorSystemGroupActionSecurity s )
                {
                    return s.Group == group;
                } );

            if ( sec == null )
            {
                sec = ContractorSystemGroupActionSecurity.Create( controller, group );
                if ( sec.Group == group )
                    secList.Add( sec );
            }

            return sec;
        }

        /// <summary>
        /// With no group node selected, SelectedSystemGroup yields Unknown and adding is governed
        /// by the Custom group's permission; otherwise by the selected node's system group. The
        /// Custom entry is fetched first in both cases, so it is cached even when not used.
        /// </summary>
        public static bool CanAddGroup( IGridController controller )
        {
            long idSelectedSystemGroup;
            ContractorSystemGroup selectedSystemGroup = SelectedSystemGroup( controller, out idSelectedSystemGroup );

            ContractorSystemGroupActionSecurity selfSec = GetActionSecurity( controller, ContractorSystemGroup.Custom );
            if( selectedSystemGroup == ContractorSystemGroup.Unknown )
                return !selfSec.IsDisabled;

            ContractorSystemGroupActionSecurity clientSec = GetActionSecurity( controller, selectedSystemGroup );
            return !clientSec.IsDisabled;
        }

        /// <summary>
        /// Refuses when the selected system group is disabled, or when the selected node is the
        /// root of the CLIENT, LPU or DISTRIBUTOR group, recognised by its catalog id equalling the
        /// system group id. Example: system group id 5 with node 5 selected is the root and is
        /// refused; node 8 under it is allowed. With nothing selected the group is Unknown, whose
        /// entry is always disabled, so the result is false.
        /// </summary>
        public static bool CanEditGroup( IGridController controller )
        {
            long idSelectedSystemGroup;
            ContractorSystemGroup selectedSystemGroup = SelectedSystemGroup( controller, out idSelectedSystemGroup );
            ContractorSystemGroupActionSecurity clientSec = GetActionSecurity( controller, selectedSystemGroup );

            long idSelectedGroup = SelectedGroup( controller );
            bool isFakeGroup = ( selectedSystemGroup == ContractorSystemGroup.CLIENT || selectedSystemGroup == ContractorSystemGroup.LPU || selectedSystemGroup == ContractorSystemGroup.DISTRIBUTOR ) && idSelectedGroup == idSelectedSystemGroup;

            return !clientSec.IsDisabled && !isFakeGroup;
        }

        /// <summary>
        /// Deleting a group follows exactly the editing rule.
        /// </summary>
        public static bool CanDelGroup( IGridController controller )
        {
            return CanEditGroup( controller );
        }

        /// <summary>
        /// Depends only on the selected node's system group; with nothing selected the Unknown
        /// entry is disabled, so adding is refused.
        /// </summary>
        public static bool CanAddContractor( IGridController controller )
        {
            long idSelectedSystemGroup;
            ContractorSystemGroup selectedSystemGroup = SelectedSystemGroup( controller, out idSelectedSystemGroup );

            ContractorSystemGroupActionSecurity addSec = GetActionSecurity( controller, selectedSystemGroup );

            return !addSec.IsDisabled;
        }

        /// <summary>
        /// Takes the groups from the row's comma-separated SYSTEM_GROUPS column, so no stored
        /// procedure is called, unlike the id overload.
        /// </summary>
        public static bool CanEditContractor( IGridController controller, DataRow row )
        {
            ContractorSystemGroup[] groups = ContractorInSystemGroups( Utils.GetString( row, "SYSTEM_GROUPS" ) );
            
            return CanEditContractor( controller, groups );
        }

        /// <summary>
        /// Fetches the contractor's system groups from the database through
        /// USP_CONTRACTOR_GET_SYSTEM_GROUP_4_CONTRACTOR.
        /// </summary>
        public static bool CanEditContractor( IGridController controller, long idContractor )
        {
            ContractorSystemGroup[] groups = ContractorInSystemGroups( idContractor );

            return CanEditContractor( controller, groups );
        }

        /// <summary>
        /// A contractor in no system group is never editable; otherwise every one of its groups
        /// must be enabled, so a contractor in CLIENT and in a disabled LPU is refused.
        /// </summary>
        static bool CanEditContractor( IGridController controller, ContractorSystemGroup[] groups )
        {
			if (groups.Length == 0)
				return false;

            foreach ( ContractorSystemGroup group in groups )
            {
                ContractorSystemGroupActionSecurity clientSec = GetActionSecurity( controller, group );

                if ( clientSec.IsDisabled )
                    return false;
            }

            return true;
        }

        static long _idContractorSelf = 0;
        /// <summary>
        /// Returns the field when it is non-zero, otherwise the scalar from
        /// FN_CONST_CONTRACTOR_SELF cast to long.
        /// </summary>
        public static long IdContractorSelf()
        {
            if (_idContractorSelf == 0)
            {
                DataService_BL ds = new DataService_BL();
                return (long)ds.ExecuteScalar("SELECT DBO.FN_CONST_CONTRACTOR_SELF()");
            }
            else
            {
                return _idContractorSelf;
            }
        }

        /// <summary>
        /// Opens a new connection on each call and casts the scalar from IS_CONTRACTOR_SELF to
        /// bool, so callers that loop over rows make one round trip per row.
        /// </summary>
        public static bool IsContractorSelf( long id_contractor )
        {
            DataService_BL ds = new DataService_BL();
			using (var cn = new SqlConnection(ds.ConnectionString))
			using (var cmd = new SqlCommand("SELECT DBO.IS_CONTRACTOR_SELF(@id_contractor)", cn))
			{
                cmd.Parameters.Add( new SqlParameter( "@id_contractor", SqlDbType.BigInt ) ).Value = id_contractor;

                cn.Open();
                return (bool)cmd.ExecuteScalar();
            }
        }

        public static bool CanCopyContractor( IGridController controller, long idContractor )
        {
            ContractorSystemGroup[] gg = ContractorInSystemGroups( idContractor );
            return CanCopyContractor( controller, gg );
        }

        public static bool CanCopyContractor( IGridController controller, DataRow row )
        {
            ContractorSystemGroup[] gg = ContractorInSystemGroups( Utils.GetString( row, "SYSTEM_GROUPS" ) );
            return CanCopyContractor( controller, gg );
        }

        /// <summary>
        /// Same rule as editing: an empty group list or any disabled group refuses, and the loop
        /// stops at the first disabled group.
        /// </summary>
        static bool CanCopyContractor( IGridController controller, ContractorSystemGroup[] gg )
        {
            bool isDisabled = gg.Length == 0;
            foreach( var group in gg )
            {
				var clientSec = GetActionSecurity(controller, group);

                if ( clientSec.IsDisabled )
				{
					isDisabled = true;
					break; ;
				}
            }

			return !isDisabled;
        }

        /// <summary>
        /// The &amp;&amp; order queries IsContractorSelf only after editing is allowed; the self
        /// contractor is never deletable.
        /// </summary>
        public static bool CanDeleteContractor( IGridController controller, DataRow row )
        {
			return  CanEditContractor( controller, row ) && !IsContractorSelf( controller.RowId( row ) );
        }

        /// <summary>
        /// Restoring uses exactly the editing permission.
        /// </summary>
        public static bool CanRestoreContractor( IGridController controller, DataRow row )
        {
            return CanEditContractor( controller, row );
        }

        /// <summary>
        /// Always allowed, with no permission or selection check.
        /// </summary>
        public static bool CanAddToGroup( IGridController controller )
        {
            return true;
        }

        /// <summary>
        /// Refuses when the selected system group is disabled, or when the selected node is the
        /// CLIENT root and the contractor is the self contractor. IsContractorSelf is queried on
        /// every call, before either check is combined.
        /// </summary>
        public static bool CanRemoveFromGroup( IGridController controller, long idContractor )
        {
            long idSelectedSystemGroup;
            ContractorSystemGroup selectedSystemGroup = SelectedSystemGroup( controller, out idSelectedSystemGroup );

            ContractorSystemGroupActionSecurity addSec = GetActionSecurity( controller, selectedSystemGroup );

			bool isContractorSelf = IsContractorSelf(idContractor);
			
			long idSelectedGroup = SelectedGroup(controller);

			bool isFakeGroup = idSelectedGroup == idSelectedSystemGroup && selectedSystemGroup == ContractorSystemGroup.CLIENT && isContractorSelf;
			return !addSec.IsDisabled && !isFakeGroup;
        }

        /// <summary>
        /// Needs the selected system group enabled and no self contractor among the selected rows;
        /// the scan makes one IsContractorSelf query per row and stops at the first self contractor
        /// found.
        /// </summary>
        public static bool CanCollapse( IGridController controller )
        {
            long idSelectedSystemGroup;
            ContractorSystemGroup selectedSystemGroup = SelectedSystemGroup( controller, out idSelectedSystemGroup );

            ContractorSystemGroupActionSecurity addSec = GetActionSecurity( controller, selectedSystemGroup );

            bool isContractorSelf = false;
            foreach ( DataRow row in controller.SelectedRows() )
            {
                long id = controller.RowId( row );
                if ( IsContractorSelf( id ) )
                {
                    isContractorSelf = true;
                    break;
                }
            }

            return !addSec.IsDisabled && !isContractorSelf;
        }

        /// <summary>
        /// Loads the system group hierarchy from USP_CONTRACTOR_GET_SYSTEM_GROUP_TREE into a new
        /// DataSet on a connection opened and closed by the adapter.
        /// </summary>
        static DataTable GetSystemGroupTree( long additionalMasterParent )
        {
            DataService_BL ds = new DataService_BL();
            DataSet ds_groups = new DataSet();

			using (var cn = new SqlConnection(ds.ConnectionString))
			using (var da = new SqlDataAdapter("USP_CONTRACTOR_GET_SYSTEM_GROUP_TREE", cn))
			{
                da.SelectCommand.CommandType = CommandType.StoredProcedure;

                // The parameter is sent only for positive ids; 0 or a negative value leaves it out
                // of the call.
                if ( additionalMasterParent > 0 )
                {
                    da.SelectCommand.Parameters.Add( new SqlParameter( "@ADDITIONAL_MASTER_PARENT", SqlDbType.BigInt ) ).Value = additionalMasterParent;
                }   

                da.Fill( ds_groups );
            }

            // Only the first result set is used.
            return ds_groups.Tables[0];
        }

        /// <summary>
        /// Builds one entry per enum value except Unknown, each through the shared cache; this
        /// local list shadows the static field. A group whose marker action is absent comes back
        /// with Group Unknown and so matches no row in ContractorGroupTable.
        /// </summary>
        static List<ContractorSystemGroupActionSecurity> GetContractorSystemGroupActionSecurityList( IGridController controller )
        {
            Array all = Enum.GetValues( typeof( ContractorSystemGroup ) );
            var secList = new List<ContractorSystemGroupActionSecurity>();
            foreach ( ContractorSystemGroup g in all )
            {
                if ( g == ContractorSystemGroup.Unknown )
                    continue;

                ContractorSystemGroupActionSecurity sec = GetActionSecurity( controller, g );
                secList.Add( sec );
            }

            return secList;
        }

        /// <summary>
        /// Таблица представляющая иерархию групп контрагентов. Отфильтрована в соответствии с правами.
        /// </summary>
        /// <param name="controller">Контроллер</param>
        /// <param name="excludeGroup">Исключить данную группу</param>
        /// <returns></returns>
        public static DataTable ContractorGroupTable( IGridController controller, long excludeGroup )
        {
            List<ContractorSystemGroupActionSecurity> contractorGroupActionSecurityList = GetContractorSystemGroupActionSecurityList(controller);

            // excludeGroup is also passed to the procedure as the additional master parent.
            DataTable table = GetSystemGroupTree(excludeGroup);

            foreach ( DataRow row in table.Rows )
            {
                // IsDefined is case-sensitive, so only exact enum names are parsed; any other
                // mnemocode counts as Custom.
                string sGroup = (string)row["MASTER_MNEMOCODE"];
                ContractorSystemGroup group;

                if ( !Enum.IsDefined( typeof( ContractorSystemGroup ), sGroup ) )
                {
                    group = ContractorSystemGroup.Custom;
                }
                else
                {
                    group = (ContractorSystemGroup)Enum.Parse(typeof(ContractorSystemGroup), sGroup, true);
                }
                // A row stays only if its group has an enabled entry; for example, a row with
                // MASTER_MNEMOCODE LPU is dropped when the LPU entry is disabled or missing.
                ContractorSystemGroupActionSecurity gr = contractorGroupActionSecurityList.Find( delegate( ContractorSystemGroupActionSecurity s )
                {
                    return s.Group == group && !s.IsDisabled;
                } );

                if ( gr == null )
                {
                    // Delete only marks rows loaded by Fill as deleted, so enumerating Rows stays
                    // valid. The continue avoids reading columns of a deleted row, which would
                    // throw.
                    row.Delete();
                    continue;
                }
                // Also drops rows attached through ADDITIONAL_PARENT_GROUP_ID to the excluded
                // group.
                if(!row.IsNull("ADDITIONAL_PARENT_GROUP_ID") && ((long)row["ADDITIONAL_PARENT_GROUP_ID"]) == excludeGroup)
                {
                    row.Delete();
                }
            }

            // Commits the deletions so the marked rows are removed from the returned table.
            table.AcceptChanges();

            return table;
        }

        /// <summary>
        /// Reads only the first row: column 0 as the system group name and column 1 as its id. With
        /// no rows it returns null and leaves systemGroupId at 0.
        /// </summary>
        static string GetSystemGroup4ContractorGroup( long selectedGroupId, out long systemGroupId )
        {
            systemGroupId = 0;
            string name = null;

            DataService_BL ds = new DataService_BL();
            using ( SqlConnection cn = new SqlConnection( ds.ConnectionString ) )
            using ( SqlCommand cmd = new SqlCommand( "USP_CONTRACTOR_GET_SYSTEM_GROUP_4_CONTRACTOR_GROUP", cn ) )
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add( new SqlParameter( "@ID_CONTRACTOR_GROUP", selectedGroupId ) );

                cn.Open();
                SqlDataReader r = cmd.ExecuteReader();
                while ( r.Read() )
                {
                    systemGroupId = r.GetInt64( 1 );
                    return r.GetString( 0 );
                }
            }

            return name;
        }

        /// <summary>
        /// Collects column 0 of every row as a string, skipping database nulls; an empty array
        /// means the contractor is in no system group.
        /// </summary>
        static string[] GetSystemGroups4Contractor( long contractorId )
        {
            DataService_BL ds = new DataService_BL();

            List<string> list = new List<string>();

			using (var cn = new SqlConnection(ds.ConnectionString))
			using (var cmd = new SqlCommand("USP_CONTRACTOR_GET_SYSTEM_GROUP_4_CONTRACTOR", cn))
			{
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add( new SqlParameter( "@ID_CONTRACTOR", contractorId ) );

                cn.Open();
                SqlDataReader r = cmd.ExecuteReader();
                while ( r.Read() )
                {
                    object v = r.GetValue( 0 );
                    if ( !r.IsDBNull( 0 ) )
                    {
                        string group = Utils.GetString( v );
                        list.Add( group );
                    }
                    
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// Catalog id of the node selected in the group panel, or 0 when the form has no such
        /// panel.
        /// </summary>
        public static long SelectedGroup( IGridController controller )
        {
            ContractorGroupPanel pnl = ContractorGroupPanel( controller );
            if ( pnl != null )
            {
                return pnl.CatalogId;
            }
            else
                return 0;
        }

        /// <summary>
        /// Last controller passed to ContractorGroupPanel and its panel, kept in statics; a
        /// different controller resets the cached panel.
        /// </summary>
        static IGridController gridController;
        static ContractorGroupPanel contractorGroupPanel;
        /// <summary>
        /// Searches the form's component list for the first ContractorGroupPanel and keeps it for
        /// the same controller. When none is found the field stays null and the search runs again
        /// on the next call.
        /// </summary>
        static ContractorGroupPanel ContractorGroupPanel( IGridController controller )
        {
            if ( gridController == null || gridController != controller )
            {
                gridController = controller;
                contractorGroupPanel = null;
            }

            if ( contractorGroupPanel == null )
            {
                foreach ( IPluginComponent item in gridController.PluginForm.ComponentList )
                {
                    if ( item is ContractorGroupPanel )
                    {
                        contractorGroupPanel = ( ContractorGroupPanel )item;
                        break;
                    }
                }
            }

            return contractorGroupPanel;
        }

        /// <summary>
        /// Returns Unknown with id 0 when there is no panel or its catalog id is not positive;
        /// otherwise the panel's own system group and system group id.
        /// </summary>
        public static ContractorSystemGroup SelectedSystemGroup( IGridController controller, out long idSystemGroup )
        {
            idSystemGroup = 0;
            ContractorGroupPanel pnl = ContractorGroupPanel( controller );
            if ( pnl == null )
                return ContractorSystemGroup.Unknown;

            long id_contractor_group = pnl.CatalogId;
            if ( id_contractor_group <= 0 )
            {
                return ContractorSystemGroup.Unknown;
            }

            idSystemGroup = pnl.SelectedSystemGroupId;
            return pnl.SelectedSystemGroup;
        }

        /// <summary>
        /// Undefined names collapse into a single Custom entry, while each defined name is added
        /// every time it occurs. Example: CLIENT, A, B gives [CLIENT, Custom].
        /// </summary>
        public static ContractorSystemGroup[] ContractorInSystemGroups( long idContractor )
        {
            string[] sgs = GetSystemGroups4Contractor( idContractor );

            var result = new List<ContractorSystemGroup>();

            foreach ( string group in sgs )
            {
                if ( !Enum.IsDefined( typeof( ContractorSystemGroup ), group ) )
                {
                    if ( !result.Contains( ContractorSystemGroup.Custom ) )
                    {
                        result.Add( ContractorSystemGroup.Custom );
                    }
                }
                else
                {
                    result.Add( ( ContractorSystemGroup )Enum.Parse( typeof( ContractorSystemGroup ), group, true ) );
                }
            }

            return result.ToArray();
        }

        public static ContractorSystemGroup[] ContractorInSystemGroups( string system_groups )
        {
            var result = new List<ContractorSystemGroup>();

            // Null or empty input gives an empty array, which the edit and copy checks treat as
            // refused.
            if ( string.IsNullOrEmpty( system_groups ) )
                return result.ToArray();

            // Entries are not trimmed, so in "CLIENT, LPU" the entry " LPU" is not an enum name
            // and counts as Custom.
            string[] sgs = system_groups.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries );

            foreach ( string group in sgs )
            {
                if ( !Enum.IsDefined( typeof( ContractorSystemGroup ), group ) )
                {
                    if ( !result.Contains( ContractorSystemGroup.Custom ) )
                    {
                        result.Add( ContractorSystemGroup.Custom );
                    }
                }
                else
                {
                    result.Add( ( ContractorSystemGroup )Enum.Parse( typeof( ContractorSystemGroup ), group, true ) );
                }
            }

            return result.ToArray();
        }
    }

    /// <summary>
    /// Представляет class описывающий указанную группу.
    /// </summary>
    public class ContractorSystemGroupActionSecurity
    {
        #region Fields

        /// <summary>
        /// Unknown when Create found no marker action for the requested group; such entries always
        /// have isDisabled set to true.
        /// </summary>
        ContractorSystemGroup group;
        bool isDisabled;

        #endregion

        #region Properties

        /// <summary>
        /// Группа.
        /// </summary>
        public ContractorSystemGroup Group
        {
            get { return group; }
        }

        public bool IsDisabled
        {
            get { return isDisabled; }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Instances come from Create, which decides both values.
        /// </summary>
        protected ContractorSystemGroupActionSecurity( ContractorSystemGroup group, bool isDisabled )
        {
            this.group = group;
            this.isDisabled = isDisabled;
        }

        #endregion

        #region Static members

        /// <summary>
        /// Maps each system group to the marker action class that identifies its permission among
        /// the grid's actions; any other group, Unknown included, has none and yields null.
        /// </summary>
        static IPluginGridAction GetDisableEditGroup( ContractorSystemGroup group )
        {
            switch ( group )
            {
                case ContractorSystemGroup.CLIENT:
                    return new DisableEditClient();
                case ContractorSystemGroup.LPU:
                    return new DisableEditLPU();
                case ContractorSystemGroup.DISTRIBUTOR:
                    return new DisableEditDistributor();
                case ContractorSystemGroup.Custom:
                    return new DisableEditCustomGroup();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Finds the grid action whose type name ends with the marker's class name and returns its
        /// id; the first match wins, and actions without a type name are skipped.
        /// </summary>
        static bool GetActionId( IGridController controller, IPluginGridAction disableEditGroup, out string actionId )
        {
            actionId = null;
            if ( disableEditGroup == null )
                return false;

            foreach ( MetaActionPluginGrid menuAction in controller.MetaGrid.MetaActionGrid )
            {
                if ( menuAction.NetType == null || menuAction.NetType.TypeName == null )
                    continue;

                // Example: a TypeName ending in ".DisableEditLPU" matches the DisableEditLPU
                // marker.
                if ( menuAction.NetType.TypeName.EndsWith( disableEditGroup.GetType().Name ) )
                {
                    actionId = menuAction.Id;
                    return true;
                }
            }

            actionId = null;
            return false;
        }

        /// <summary>
        /// When no marker action is configured for the group, the entry is Unknown and disabled.
        /// Otherwise the group keeps its own value and the permission check on the action id
        /// decides IsDisabled.
        /// </summary>
        public static ContractorSystemGroupActionSecurity Create( IGridController controller, ContractorSystemGroup group )
        {
            IPluginGridAction disableEditClient = GetDisableEditGroup( group );
            string actionId;
            if ( !GetActionId( controller, disableEditClient, out actionId ) )
            {
                return new ContractorSystemGroupActionSecurity( ContractorSystemGroup.Unknown, true );
            }

            // The cast requires the current context to be a SqlSecurityContext; the value returned
            // by TryPermissionActionExact is stored as IsDisabled unchanged.
            bool isDisabled = ( ( SqlSecurityContext )SecurityContextEx.Context ).TryPermissionActionExact( actionId );

            return new ContractorSystemGroupActionSecurity( group, isDisabled );
        }
        #endregion
    }
}
