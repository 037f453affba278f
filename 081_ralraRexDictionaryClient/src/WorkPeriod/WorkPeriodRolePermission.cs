/*
 * Holds one role's id, its name and whether it has the permission; ToString returns the name, so a
 * control listing these objects shows the role name.
 */
using System;

namespace ralraRex.Dictionary.Client.WorkPeriod {
    public class WorkPeriodRolePermission {
        private Guid id_role;
        private string name;
        private bool has_permission;

        public Guid ID_ROLE { get { return this.id_role; } set { this.id_role = value; } }
        public bool HAS_PERMISSION { get { return this.has_permission; } set { this.has_permission = value; } }
        public string NAME { get { return this.name; } set { this.name = value; } }

        public override string ToString() {
            return this.name;
        }
    }
}
