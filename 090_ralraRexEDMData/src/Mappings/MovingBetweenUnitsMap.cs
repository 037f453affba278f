/*
 * AutoMapper profile mapping MovingBetweenUnitsDto to MovingBetweenUnits.
 */
using AutoMapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Entities;

namespace ralraRex.EDM.Data.Mappings
{
    public class MovingBetweenUnitsMap : Profile
    {
        public MovingBetweenUnitsMap()
        {
            // SenderId and RecipientId go into the Id of the nested Sender and Recipient, and this
            // map fills no other members of those two.
            CreateMap<MovingBetweenUnitsDto, MovingBetweenUnits>()
                .ForPath(d => d.Sender.Id, opt => opt.MapFrom(src => src.SenderId))
                .ForPath(d => d.Recipient.Id, opt => opt.MapFrom(src => src.RecipientId));
        }
    }
}
