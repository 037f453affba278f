/*
 * AutoMapper profile mapping ReturnFromBuyerDto to ReturnFromBuyer.
 */
using AutoMapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Entities;

namespace ralraRex.EDM.Data.Mappings
{
    public class ReturnFromBuyerMap : Profile
    {
        public ReturnFromBuyerMap()
        {
            // The flat ids fill Sender.Id and Recipient.Id through ForPath, and SenderStoreId is
            // ignored, so mapping leaves it at its existing or default value.
            CreateMap<ReturnFromBuyerDto, ReturnFromBuyer>()
                .ForPath(d => d.Sender.Id, opt => opt.MapFrom(src => src.SenderId))
                .ForPath(d => d.Recipient.Id, opt => opt.MapFrom(src => src.RecipientId))
                .ForMember(d => d.SenderStoreId, opt => opt.Ignore());
        }
    }
}
