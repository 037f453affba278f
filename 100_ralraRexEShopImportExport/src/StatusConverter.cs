/*
 * Converts between the OrderStatus enum and one-letter status codes in both directions. The two
 * switches are not exact inverses, because two pairs of enum values share a code.
 */
using System;
using ralraRex.EShop.ImportExport.Interfaces;
using ralraRex.EShop.Interfaces.Interfaces;

namespace ralraRex.EShop.ImportExport
{
    public class StatusConverter : IStatusConverter
    {

        /// <summary>
        /// Each supported status maps to one letter. CompletePayment and CompletePaymentPartial
        /// both yield E, and Canceled and Annulled both yield O, so the reverse method cannot tell
        /// those pairs apart.
        /// </summary>
        public string ConvertToBitrixStatus(OrderStatus prinoToStatus)
        {
            switch (prinoToStatus)
            {
                case OrderStatus.Backup:
                    return "G";
                case OrderStatus.Created:
                    return "N";
                case OrderStatus.Payment:
                    return "I";
                case OrderStatus.Accepted:
                    return "J";
                case OrderStatus.Shipping:
                    return "K";
                case OrderStatus.OrderToFilial:
                    return "L";
                case OrderStatus.Complete:
                    return "M";
                case OrderStatus.CompletePayment:
                    return "E";
                case OrderStatus.CompletePaymentPartial:
                    return "E";
                case OrderStatus.InProcessing:
                    return "Q";
                case OrderStatus.Canceled:
                    return "O";
                case OrderStatus.Annulled:
                    return "O";
                case OrderStatus.ClientRefuse:
                    return "S";
                case OrderStatus.SupplierRefuse:
                    return "T";
                case OrderStatus.SalesRefuse:
                    return "U";
                case OrderStatus.Error:
                    return "F";
                case OrderStatus.SearchObject:
                    return "V";
                case OrderStatus.Delivered:
                    return "D";
                default:
                    // An enum value with no case here, such as one added to OrderStatus later,
                    // throws instead of returning a default code.
                    throw new ArgumentOutOfRangeException(nameof(prinoToStatus), prinoToStatus, null);
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive: a lowercase g or a code with spaces falls to
        /// default. Round trip example: Annulled becomes O here in ConvertToBitrixStatus, and O
        /// comes back as Canceled.
        /// </summary>
        public OrderStatus ConvertToPrinotoStatus(string bitrixStatus)
        {
            switch (bitrixStatus)
            {
                case "G":
                    return OrderStatus.Backup;
                case "N":
                    return OrderStatus.Created;
                case "I":
                    return OrderStatus.Payment;
                case "J":
                    return OrderStatus.Accepted;
                case "K":
                    return OrderStatus.Shipping;
                case "L":
                    return OrderStatus.OrderToFilial;
                case "M":
                    return OrderStatus.Complete;
                // E always comes back as CompletePayment, never as CompletePaymentPartial.
                case "E":
                    return OrderStatus.CompletePayment;
                case "Q":
                    return OrderStatus.InProcessing;
                case "O":
                    return OrderStatus.Canceled;
                case "S":
                    return OrderStatus.ClientRefuse;
                case "T":
                    return OrderStatus.SupplierRefuse;
                case "U":
                    return OrderStatus.SalesRefuse;
                case "F":
                    return OrderStatus.Error;
                case "V":
                    return OrderStatus.SearchObject;
                case "D":
                    return OrderStatus.Delivered;
                // A null string also lands here, so unknown, empty or null codes all throw
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException(nameof(bitrixStatus), bitrixStatus, null);
            }
        }

    }
}
