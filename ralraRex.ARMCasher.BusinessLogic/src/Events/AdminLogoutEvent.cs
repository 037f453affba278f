/*
 * Event recording an administrator logout. Beyond ChequeBEvent, it carries only its fixed
 * Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Выход администратора.
    /// </summary>
    public class AdminLogoutEvent : ChequeBEvent
    {
        public AdminLogoutEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Выход администратора"; }
        }
    }
}
