/*
 * Marks the start of a goods search; pass it to ItemSearchCompleteEvent, which derives Duration
 * from it.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Начало поиска товара.
    /// </summary>
    public class ItemSearchStartEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Начало поиска товара"; }
        }
    }
}
