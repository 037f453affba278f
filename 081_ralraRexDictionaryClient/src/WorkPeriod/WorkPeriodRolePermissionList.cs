using System;
using System.Collections.Generic;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    /// <summary>
    /// Права ролей на работу в закрытом периоде (WORK_PERIOD_PERMISSIONS_LOAD): роли с признаком
    /// разрешения, отставание мягкого закрытия в днях и признак закрытия для репликации.
    /// </summary>
    public class WorkPeriodRolePermissionList : IBusinessObject
    {
        private readonly List<WorkPeriodRolePermission> _items = new List<WorkPeriodRolePermission>();

        public List<WorkPeriodRolePermission> Items
        {
            get { return _items; }
        }

        public int SOFT_PERIOD_CLOSE_LAG { get; set; }

        public bool FOR_REPLICATION { get; set; }

        public long RowId
        {
            get { return 0; }
        }

        public Guid RowGuid
        {
            get { return Guid.Empty; }
        }

        public string RowText
        {
            get { return "Права на закрытый период"; }
        }
    }
}
