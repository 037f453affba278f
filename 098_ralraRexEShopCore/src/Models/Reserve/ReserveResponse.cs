/*
 * Reserve reply listing goods quantities for a request at a given reserve level.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ralraRex.EShop.Core.Models.Reserve
{
    public class ReserveResponse
    {
        [JsonConstructor]
        public ReserveResponse(Guid idRequest, List<ReserveResponseItem> items, int reserveLevel)
        {
            // Items must be non-null; since this is the JsonConstructor, deserializing data
            // without items also throws.
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            IdRequest = idRequest;
            Items = items;
            ReserveLevel = reserveLevel;
        }

        public Guid IdRequest { get; private set; }

        public List<ReserveResponseItem> Items { get; private set; }

        public int ReserveLevel { get; private set; }
    }

    /// <summary>
    /// One goods id with its quantity, fixed at construction.
    /// </summary>
    public class ReserveResponseItem
    {
        [JsonConstructor]
        public ReserveResponseItem(Guid idGoods, int quantity)
        {
            IdGoods = idGoods;
            Quantity = quantity;
        }

        public Guid IdGoods { get; private set; }

        public int Quantity { get; private set; }
    }
}
