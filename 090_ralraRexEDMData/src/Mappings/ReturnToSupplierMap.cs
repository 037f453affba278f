/*
 * AutoMapper profile mapping ReturnToSupplierDto to ReturnToSupplier.
 */
using AutoMapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Entities;

namespace ralraRex.EDM.Data.Mappings
{
    public class ReturnToSupplierMap : Profile
    {
        public ReturnToSupplierMap()
        {
            // The flat ids fill Sender.Id and Recipient.Id through ForPath, and RecipientStoreId
            // is ignored, so mapping leaves it at its existing or default value.
            CreateMap<ReturnToSupplierDto, ReturnToSupplier>()
                .ForPath(d => d.Sender.Id, opt => opt.MapFrom(src => src.SenderId))
                .ForPath(d => d.Recipient.Id, opt => opt.MapFrom(src => src.RecipientId))
                .ForMember(d => d.RecipientStoreId, opt => opt.Ignore());
        }
    }
}
