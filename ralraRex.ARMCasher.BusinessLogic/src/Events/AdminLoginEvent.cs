/*
 * Event recording an administrator login. Beyond ChequeBEvent, it carries only its fixed
 * Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Вход администратора.
    /// </summary>
    public class AdminLoginEvent : ChequeBEvent
    {
        public AdminLoginEvent(CHEQUE cheque)
            : base(cheque)
        {
        }

        public override string Description
        {
            get { return "Вход администратора"; }
        }
    }
}
