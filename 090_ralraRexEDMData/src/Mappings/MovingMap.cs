/*
 * AutoMapper profile mapping MovingDto to Moving, copying the flat SenderId and RecipientId into
 * Sender.Id and Recipient.Id.
 */
using AutoMapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Entities;

namespace ralraRex.EDM.Data.Mappings
{
    public class MovingMap : Profile
    {
        public MovingMap()
        {
            CreateMap<MovingDto, Moving>()
                .ForPath(d => d.Sender.Id, opt => opt.MapFrom(src => src.SenderId))
                .ForPath(d => d.Recipient.Id, opt => opt.MapFrom(src => src.RecipientId));
        }
    }
}
