/*
 * Event argument for the switch to autonomous mode; it adds only a fixed description to
 * ArmBusinessEventArgs.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Переход в автономный режим.
    /// </summary>
    public class AutonomousEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Переход в автономный режим"; }
        }
    }
}
