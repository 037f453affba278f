/*
 * AutoMapper profile mapping DocumentEntityDto to DocumentEntity.
 */
using AutoMapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Entities;

namespace ralraRex.EDM.Data.Mappings
{
    public class DocumentEntityMap : Profile
    {
        public DocumentEntityMap()
        {
            // Number, SupplierSumWithVat and SupplierSumVat are ignored, so mapping leaves them at
            // their existing or default values.
            CreateMap<DocumentEntityDto, DocumentEntity>()
                .ForMember(d => d.Number, opt => opt.Ignore())
                .ForMember(d => d.SupplierSumWithVat, opt => opt.Ignore())
                .ForMember(d => d.SupplierSumVat, opt => opt.Ignore());
        }
    }
}
