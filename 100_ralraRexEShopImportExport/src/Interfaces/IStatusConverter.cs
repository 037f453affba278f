/*
 * Declares a two-way mapping between OrderStatus values and the site's string status codes.
 */
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.ImportExport.Interfaces {
    public interface IStatusConverter {

        string ConvertToBitrixStatus( OrderStatus prinoToStatus );
        OrderStatus ConvertToPrinotoStatus( string bitrixStatus );
    }
}
