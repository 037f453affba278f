/*
 * Event for an attempt to sell forbidden goods; it carries no cheque or item data, only a fixed
 * Description.
 */
using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Попытка продажи запрещённого товара.
    /// </summary>
    public class ForbiddenGoodsSaleEvent : ArmBusinessEventArgs
    {
        public override string Description
        {
            get { return "Попытка продажи запрещённого товара"; }
        }
    }
}
