/*
 * Exception that carries two price sets alongside its message: new items from the basket response
 * and the order's stored items, each keyed by a string, so a catcher can compare them.
 */
using ralraRex.NortaVel.Api;
using System;
using System.Collections.Generic;
using static ralraRex.NortaVel.Api.ResponseGetBasketItems2;

namespace ralraRex.NortaVel.UI
{
    public class PriceMismatchException : Exception
    {
        public Dictionary<string, Item> DictNewPrices;

        public Dictionary<string, NortavelBL.NortavelOrderItem> DictOldPrices;

        /// <summary>
        /// Both constructors store the dictionaries exactly as passed, without copying them or
        /// checking for null.
        /// </summary>
        public PriceMismatchException(string message, Dictionary<string, Item> dictNewPrices, Dictionary<string, NortavelBL.NortavelOrderItem> dictOldPrices) : base(message)
        {
            DictNewPrices = dictNewPrices;
            DictOldPrices = dictOldPrices;
        }

        public PriceMismatchException(string message, Exception innerException, Dictionary<string, Item> dictNewPrices, Dictionary<string, NortavelBL.NortavelOrderItem> dictOldPrices) : base(message, innerException)
        {
            DictNewPrices = dictNewPrices;
            DictOldPrices = dictOldPrices;
        }
    }
}
