/*
 * Marks the start of a lottery card search; pass it to LotoSearchCompleteEvent so that Duration
 * can be derived.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало поиска лотерейной карты.
    /// </summary>
    public class LotoSearchStartEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Начало поиска лотерейной карты"; }
        }
    }
}
