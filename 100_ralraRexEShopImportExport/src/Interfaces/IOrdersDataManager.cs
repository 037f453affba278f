/*
 * Declares order reads: orders by database timestamp, then the persons and items of each order by
 * its Guid.
 */
using System;
using System.Collections.Generic;
using ralraRex.EShop.ImportExport.Models.Orders;

namespace ralraRex.EShop.ImportExport.Interfaces {
    public interface IOrdersDataManager {

        List<Order> GetOrders( long databaseTimestamp );
        List<Person> GetOrderPersons( Guid orderId );
        List<OrderItem> GetOrderItems( Guid orderId );
    }
}
