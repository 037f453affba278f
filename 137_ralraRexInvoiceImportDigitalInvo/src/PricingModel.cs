/*
 * Maps the ID and NAME columns to a pricing model's id and name through DataProperty attributes.
 */
using ralraRex.Common;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport
{
    class PricingModel
    {
        [DataProperty("ID")] public long Id { get; set; }
        [DataProperty("NAME")] public string Name { get; set; }
    }
}
