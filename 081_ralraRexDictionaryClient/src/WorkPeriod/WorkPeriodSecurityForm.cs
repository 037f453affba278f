/*
 * Edits which roles may work inside a closed period, together with the soft-close lag in days and
 * the replication flag. Object2Control fills a checked list with the role objects themselves,
 * checked by their HAS_PERMISSION flag. Control2Object walks that list by index and writes each
 * check state back onto the same objects.
 */
using System.Drawing;
using System.Windows.Forms;
using ralraRex.CommonEx.Base.ObjectController;

namespace ralraRex.Dictionary.Client.WorkPeriod
{
    /// <summary>
    /// Права на закрытый период: отмеченные роли могут работать в закрытом периоде; отставание
    /// мягкого закрытия (дней) и признак закрытия для репликации.
    /// </summary>
    public class WorkPeriodSecurityForm : BaseForm, IBaseFormMethods
    {
        private readonly CheckedListBox clbRoles;
        private readonly NumericUpDown nudLag;
        private readonly CheckBox cbForReplication;

        public WorkPeriodSecurityForm()
        {
            clbRoles = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

            var pTop = new Panel { Dock = DockStyle.Top, Height = 56 };
            var lLag = new Label { AutoSize = true, Location = new Point(6, 8), Text = "Отставание мягкого закрытия, дней:" };
            // The lag is limited to 0..3650. Setting NumericUpDown.Value outside that range
            // throws, which is why Object2Control clamps before assigning.
            nudLag = new NumericUpDown { Location = new Point(230, 5), Width = 70, Minimum = 0, Maximum = 3650 };
            cbForReplication = new CheckBox { AutoSize = true, Location = new Point(6, 32), Text = "Закрытие для репликации" };
            pTop.Controls.Add(lLag);
            pTop.Controls.Add(nudLag);
            pTop.Controls.Add(cbForReplication);

            Controls.Add(clbRoles);
            Controls.Add(pTop);
            clbRoles.BringToFront();
        }

        public string DocumentType
        {
            get { return "Права на закрытый период"; }
        }

        public void Object2Control(IBusinessObject editObject)
        {
            var list = (WorkPeriodRolePermissionList)editObject;
            // Clamp example: a stored lag of 5000 shows as 3650 and -2 shows as 0. A later
            // Control2Object writes the clamped value back.
            nudLag.Value = System.Math.Max(nudLag.Minimum, System.Math.Min(nudLag.Maximum, list.SOFT_PERIOD_CLOSE_LAG));
            cbForReplication.Checked = list.FOR_REPLICATION;
            // The list is cleared first, so loading again does not duplicate the roles.
            clbRoles.Items.Clear();
            foreach (var role in list.Items)
                clbRoles.Items.Add(role, role.HAS_PERMISSION);
        }

        public void Control2Object(IBusinessObject editObject)
        {
            var list = (WorkPeriodRolePermissionList)editObject;
            list.SOFT_PERIOD_CLOSE_LAG = (int)nudLag.Value;
            list.FOR_REPLICATION = cbForReplication.Checked;
            // Item i and check state i refer to the same entry. Each item is a
            // WorkPeriodRolePermission added in Object2Control, so the cast relies on the list
            // having been filled there.
            for (int i = 0; i < clbRoles.Items.Count; i++)
                ((WorkPeriodRolePermission)clbRoles.Items[i]).HAS_PERMISSION = clbRoles.GetItemChecked(i);
        }

        public void SetControlsState(bool canModify)
        {
            // One flag drives all three controls.
            clbRoles.Enabled = nudLag.Enabled = cbForReplication.Enabled = canModify;
        }

        public bool ValidateObject(IBusinessObject editObject)
        {
            // Always returns true; no value here can block a save.
            return true;
        }
    }
}
