/*
 * An AutoMapper profile that maps SalesInvoiceDto to SalesInvoice. It fills the nested Sender.Id
 * and Recipient.Id from the flat SenderId and RecipientId, and it leaves RecipientStoreId unmapped
 * so that another step must set it.
 */
using AutoMapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Entities;

namespace ralraRex.EDM.Data.Mappings
{
    public class SalesInvoiceMap : Profile
    {
        public SalesInvoiceMap()
        {
            CreateMap<SalesInvoiceDto, SalesInvoice>()
                .ForPath(d => d.Sender.Id, opt => opt.MapFrom(src => src.SenderId))
                .ForPath(d => d.Recipient.Id, opt => opt.MapFrom(src => src.RecipientId))
                .ForMember(d => d.RecipientStoreId, opt => opt.Ignore());
        }
    }
}
