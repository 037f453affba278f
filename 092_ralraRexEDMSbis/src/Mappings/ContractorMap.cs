namespace ralraRex.EDM.Sbis.Mappings
{
    using System;
    using AutoMapper;
    using Common.Models;
    using ralraRex.EDM.Sbis.Models;

    /// <summary>
    /// Представляет ассоциацию свойств между контрагентом и моделью структурного подразделения.
    /// </summary>
    public class ContractorMap : Profile
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ContractorMap" />.
        /// </summary>
        public ContractorMap()
        {
            // Contractors are routed through OurOrganizationConverter, which picks a legal entity
            // or an individual by INN length.
            CreateMap<Common.Models.Contractor, Sbis.Models.OurOrganization>().ConvertUsing<OurOrganizationConverter>();

            // The contractor's DepartmentId becomes the subdivision Id, and ReverseMap lets a
            // subdivision fill DepartmentId back.
            CreateMap<Common.Models.Contractor, Sbis.Models.Subdivision>()
                .ForPath(d => d.Id, opt => opt.MapFrom(src => src.DepartmentId))
                .ReverseMap();

            CreateMap<Common.Models.Contractor, Sbis.Models.Contractor>().ConvertUsing<ContractorConverter>();
        }
        /// <summary>
        /// Преобразует Common.Models.Contractor в OurOrganization.
        /// </summary>
        internal class OurOrganizationConverter : ITypeConverter<Common.Models.Contractor, Sbis.Models.OurOrganization>
        {
            /// <summary>
            /// Выполняет пользовательское преобразование объекта <paramref name="source"/> в новый объект.
            /// </summary>
            /// <param name="source">Объект для преобразования.</param>
            /// <param name="ourOrganization">Объект назначения.</param>
            /// <param name="context">Текущий контекст преобразования.</param>
            /// <returns>Объект назначения.</returns>
            public OurOrganization Convert(Common.Models.Contractor source, OurOrganization ourOrganization, ResolutionContext context)
            {
                // An INN of 10 characters or fewer maps to a legal entity, anything longer to an
                // individual. A null Inn throws here before any mapping happens.
                if (source.Inn.Length <= 10)
                {
                    return new OurOrganization(context.Mapper.Map<LegalEntity>(source));
                }

                // Individual and LegalEntity maps must also be registered, because this converter
                // resolves them through the shared mapper.
                return new OurOrganization(context.Mapper.Map<Individual>(source));
            }
        }

        /// <summary>
        /// Преобразует Common.Models.Contractor в Sbis.Models.Contractor.
        /// </summary>
        internal class ContractorConverter : ITypeConverter<Common.Models.Contractor, Sbis.Models.Contractor>
        {
            /// <summary>
            /// Выполняет пользовательское преобразование объекта <paramref name="source"/> в новый объект.
            /// </summary>
            /// <param name="source">Объект для преобразования.</param>
            /// <param name="contractor">Объект назначения.</param>
            /// <param name="context">Текущий контекст преобразования.</param>
            /// <returns>Объект назначения.</returns>
            public Sbis.Models.Contractor Convert(Common.Models.Contractor source, Sbis.Models.Contractor contractor, ResolutionContext context)
            {
                // The test is inverted relative to OurOrganizationConverter but gives the same
                // split: longer than 10 characters means an individual.
                Sbis.Models.Contractor cont = source.Inn.Length > 10 ?
                    new Sbis.Models.Contractor(context.Mapper.Map<Individual>(source)) :
                    new Sbis.Models.Contractor(context.Mapper.Map<LegalEntity>(source));

                // The subdivision is mapped from the same source contractor, so DepartmentId
                // always travels along with the contractor.
                cont.Subdivision = context.Mapper.Map<Subdivision>(source);

                return cont;
            }
        }
    }
}
