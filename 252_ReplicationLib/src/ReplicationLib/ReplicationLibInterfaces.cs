using System;
using System.Windows.Forms;

namespace ReplicationLib
{
    /// <summary>
    /// Node of the replication tree, identified by a Guid, that reacts to double-click and refresh
    /// and supplies its own context menu.
    /// </summary>
    public interface ITreeNode
    {
        Guid Id { get; }
        void DoubleClick();
        void RefreshNode();
        ContextMenu ContextMenu { get; }
    }
}

namespace ReplicationLib.Client
{
    /// <summary>
    /// Walks an export package as pairs of data and info tables; GetNextDs and GetNextTablePaire
    /// return false when nothing is left.
    /// </summary>
    public interface IReplicationSessionDataSetExport
    {
        /// <summary>
        /// Получить из пакета следующие данные для пары таблиц GetTableData(), 
        /// GetTableInfo()
        /// </summary>
        bool GetNextDs();

        /// <summary>
        /// Перейти к следующей паре таблиц
        /// </summary>
        bool GetNextTablePaire();

        System.Data.DataTable GetTableData();

        System.Data.DataTable GetTableInfo();

        int GetTableCount();
    }
}
