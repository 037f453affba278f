/*
 * AutoMapper profile that turns an incoming invoice from the electronic document system, with its
 * items, into ElectronicDocumentInvoice and ElectronicDocumentInvoiceItem objects. Members without
 * an explicit rule are left to AutoMapper's same-name convention. Unit prices are derived by
 * dividing line totals by quantity.
 */
using System.Linq;
using AutoMapper;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.EDM.Common.Models;

namespace ralraRex.Invoice.Client.ElectronicDocumentLoader
{
    /// <summary>
    /// Маппинг груза в накладную.
    /// </summary>
    public class ElectronicDocumentInvoiceMap : Profile
    {
        /// <summary>
        /// Маппинг позиций.
        /// </summary>
        public ElectronicDocumentInvoiceMap()
        {
            // Redirects any mapping to the IDigitalInvoiceItem interface to the concrete item map
            // below, so the invoice's Items list holds ElectronicDocumentInvoiceItem instances.
            CreateMap<IncomingInvoiceItem, IDigitalInvoiceItem>()
                .As<ElectronicDocumentInvoiceItem>();

            // Unit prices come from line totals: SumWithVat 330, SumVat 30 and Quantity 3 give
            // SupplierPrice 110 and SupplierPriceWithoutVat 100. Both rules divide by Quantity, so
            // Quantity must be non-zero for the mapping to succeed.
            CreateMap<IncomingInvoiceItem, ElectronicDocumentInvoiceItem>()
                .ForMember(d => d.GoodsCode,
                           opt =>
                           {
                               opt.MapFrom(src => src.GoodsCode);
                           })
                .ForMember(d => d.Goods,
                           opt =>
                           {
                               opt.MapFrom(src => src.GoodsName);
                           })
                .ForMember(d => d.SupplierPrice,
                           opt => opt.MapFrom(src => (src.SumWithVat)/src.Quantity))
                .ForMember(d => d.SupplierPriceWithoutVat,
                           opt => opt.MapFrom(src => (src.SumWithVat - src.SumVat)/src.Quantity));

            // Sum keeps the document's own total, while SumByItems adds up the items' SumWithVat.
            // For items of 330 and 110, SumByItems is 440 whatever Sum says.
            CreateMap<IncomingInvoice, ElectronicDocumentInvoice>()
                .ForMember(d => d.DocumentNumber,
                           opt =>
                           {
                               opt.MapFrom(src => src.Number);
                           })
                .ForMember(d => d.Sum,
                           opt =>
                           {
                               opt.MapFrom(src => src.SumWithVat);
                           })
                .ForMember(d => d.Payer, 
                           opt =>
                           {
                               opt.MapFrom(src => src.Payer.Name);
                           })
                .ForMember(d => d.Recipient,
                            opt =>
                            {
                                opt.MapFrom(src => src.Recipient.Name);
                            })
                .ForMember(d => d.Supplier,
                            opt =>
                            {
                                // The supplier name is read from the document's sender.
                                opt.MapFrom(src => src.Sender.Name);
                            })
                .ForMember(d => d.SumByItems,
                            opt => opt.MapFrom(src => src.Items.Sum(item => item.SumWithVat)));
        }
    }
}
