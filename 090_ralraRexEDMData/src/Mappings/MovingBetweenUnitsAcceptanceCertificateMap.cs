/*
 * AutoMapper profile mapping MovingBetweenUnitsAcceptanceCertificateDto to the Common.Models
 * certificate, turning flat ids into nested ones.
 */
using AutoMapper;
using ralraRex.EDM.Data.Models.Entities;

namespace ralraRex.EDM.Data.Mappings
{
    public class MovingBetweenUnitsAcceptanceCertificateMap : Profile
    {
        public MovingBetweenUnitsAcceptanceCertificateMap()
        {
            // ForPath fills only Sender.Id and Recipient.Id from SenderId and RecipientId.
            CreateMap<MovingBetweenUnitsAcceptanceCertificateDto, Common.Models.MovingBetweenUnitsAcceptanceCertificate>()
                .ForPath(d => d.Sender.Id, opt => opt.MapFrom(src => src.SenderId))
                .ForPath(d => d.Recipient.Id, opt => opt.MapFrom(src => src.RecipientId));
        }
    }
}
