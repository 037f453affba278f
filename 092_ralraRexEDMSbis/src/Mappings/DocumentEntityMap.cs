/*
 * Maps an Sbis document to a DocumentEntity with AutoMapper. Most fields are copied directly: the
 * document Id becomes ExternalId, the state name becomes Status, and Note becomes Comment. The
 * supplier total and VAT are worked out by a DocumentThingsParser held in a field, which the
 * mapping lambdas call each time a document is mapped. ReverseMap also registers the mapping from
 * the entity back to the document.
 */
namespace ralraRex.EDM.Sbis.Mappings
{
    using AutoMapper;
    using Common.Models;
    using ralraRex.EDM.Sbis.Models;

    /// <summary>
    /// Представляет ассоциацию свойств между сущностью и моделью документа.
    /// </summary>
    public partial class DocumentEntityMap : Profile
    {
        /// <summary>
        /// Извлекает сведения о сумме и НДС из документа.
        /// </summary>
        private DocumentThingsParser parser;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DocumentEntityMap" />.
        /// </summary>
        public DocumentEntityMap()
        {
            // One parser is shared by every map this profile runs, so its culture and compiled
            // regexes are built only once.
            parser = new DocumentThingsParser();

            CreateMap<Sbis.Models.Document, DocumentEntity>()
                .ForMember(d => d.ExternalId, opt => opt.MapFrom(src => src.Id))
                .ForMember(d => d.Date, opt => opt.MapFrom(src => src.Date))
                .ForMember(d => d.Number, opt => opt.MapFrom(src => src.Number))
                .ForMember(d => d.Status, opt => opt.MapFrom(src => src.State.Name))
                .ForMember(d => d.Comment, opt => opt.MapFrom(src => src.Note))
                .ForMember(d => d.Signer, s)
                .ForMember(
                    d => d.SupplierSumWithVat,
                    opt => opt.MapFrom((src, dest) =>
                    {
                        // A total that can be found neither in Sum nor in an attachment name
                        // arrives here as 0, not null.
                        return parser.ParseSum(src);
                    }))
                .ForMember(
                    d => d.SupplierSumVat,
                    opt => opt.MapFrom((src, dest) =>
                    {
                        // The VAT is also 0 when the first attachment that mentions НДС says "без
                        // НДС".
                        return parser.ParseVat(src);
                    }))

                .ForMember(d => d.ContractNumber, opt => opt.MapFrom((src, dest) => src.ContractNumber))
                .ReverseMap();
        }
    }
}
