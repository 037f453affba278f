/*
 * Declares turning one XML string into a list of orders.
 */
using System.Collections.Generic;
using ralraRex.EShop.ImportExport.Models.Orders;

namespace ralraRex.EShop.ImportExport.Interfaces {

    public interface IXmlBitrixParser {

        IList<Order> Parse( string xml );
    }
}
