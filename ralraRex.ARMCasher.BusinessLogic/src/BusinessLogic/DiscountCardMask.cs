using System;

namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Маски номеров карт (через запятую), по которым банковская карта считается дисконтной
    /// картой программы Guid.
    /// </summary>
    public class DiscountCardMask
    {
        public string Mask { get; set; }

        /// <summary>Программа дисконтирования карт с этими масками.</summary>
        public Guid Guid { get; set; }
    }
}
