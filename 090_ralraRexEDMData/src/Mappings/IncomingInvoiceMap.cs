/*
 * An AutoMapper profile that builds IncomingInvoice records from three inputs: an application DTO,
 * a packing-list XML scheme and an invoice XML scheme. For each scheme, a top-level map reads the
 * number, date, parties, first base document, totals and line items from fixed paths. Party blocks
 * go through type converters that unwrap nested "Item" choice properties by reflection. The
 * innermost legal-entity block is then handed back to context.Mapper, whose field maps copy INN,
 * KPP and name while skipping null source values. The converters resolve maps only when mapping
 * runs, so every inner map they call must be registered in the same configuration.
 */
using System;
using AutoMapper;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Schemes.Invoice;
using ralraRex.EDM.Data.Models.Entities;
using ralraRex.EDM.Data.Models.Schemes.PackingList;

namespace ralraRex.EDM.Data.Mappings {
    public class IncomingInvoiceMap : Profile {
        /// <summary>
        /// Picks the invoice sender: the shipper when ГрузОт carries a ГрузОтпр choice, otherwise
        /// the seller. For example, a document with only СвПрод filled yields the seller's INN, KPP
        /// and name as the sender.
        /// </summary>
        internal class ContractorConverter : ITypeConverter<ralraRex.EDM.Data.Models.Schemes.Invoice.ФайлДокументСвСчФакт, ralraRex.EDM.Common.Models.Contractor> {
            public ralraRex.EDM.Common.Models.Contractor Convert (ralraRex.EDM.Data.Models.Schemes.Invoice.ФайлДокументСвСчФакт source, ralraRex.EDM.Common.Models.Contractor contractor, ResolutionContext context) {
                // The as-cast gives null both when ГрузОт is absent and when its Item holds a
                // different choice type, and both cases fall through to the seller.
                var грузОтпр = source.ГрузОт?.Item as ralraRex.EDM.Data.Models.Schemes.Invoice.ФайлДокументСвСчФактГрузОтГрузОтпр;

                if (грузОтпр == null) {
                    // The seller's ИдСв goes through the ФайлДокументСвСчФактСвПродИдСв map below,
                    // so a non-legal-entity seller still ends up as a null contractor.
                    return context.Mapper.Map<ralraRex.EDM.Common.Models.Contractor> (source.СвПрод.ИдСв);
                }

                // Goes through the ФайлДокументСвСчФактГрузОтГрузОтпрИдСв map, which unwraps one
                // more Item level to the СвЮЛУч block.
                return context.Mapper.Map<ralraRex.EDM.Common.Models.Contractor> (грузОтпр.ИдСв);
            }
        }

        /// <summary>
        /// One-level unwrap: reads source.Item and maps it only if it is a TLegalEntity. Any other
        /// choice, or a missing Item property, returns null instead of a contractor. The contractor
        /// argument is not used, so the result is always a new object or null.
        /// </summary>
        internal class ContractorConverter<TSource, TLegalEntity> : ITypeConverter<TSource, ralraRex.EDM.Common.Models.Contractor> where TLegalEntity : class {
            public ralraRex.EDM.Common.Models.Contractor Convert (TSource source, ralraRex.EDM.Common.Models.Contractor contractor, ResolutionContext context) {
                // The property is looked up by name on the runtime type, so TSource only needs to
                // expose a public "Item" property; nothing in the generic constraints enforces it.
                var legalEntity = GetPropertyValue<TLegalEntity> (source, "Item");

                if (legalEntity == null) {
                    return null;
                }

                return context.Mapper.Map<ralraRex.EDM.Common.Models.Contractor> (legalEntity);
            }
        }

        /// <summary>
        /// Two-level unwrap for the packing-list scheme: source.Item must be a TOrganization, and
        /// that object's Item must be a TLegalEntity. A miss at either level returns null rather
        /// than a partly filled contractor.
        /// </summary>
        internal class ContractorConverter<TSource, TOrganization, TLegalEntity> : ITypeConverter<TSource, ralraRex.EDM.Common.Models.Contractor> where TOrganization : class where TLegalEntity : class {
            public ralraRex.EDM.Common.Models.Contractor Convert (TSource source, ralraRex.EDM.Common.Models.Contractor contractor, ResolutionContext context) {
                var legalEntity = GetPropertyValue<TOrganization> (source, "Item");
                // The first lookup is checked before the second call because GetPropertyValue
                // calls GetType on its argument and cannot take null. With the class constraint,
                // default(TLegalEntity) is null, so a miss at the outer level reaches the null
                // return below.
                var item = legalEntity == null ? default (TLegalEntity) : GetPropertyValue<TLegalEntity> (legalEntity, "Item");

                if (item == null) {
                    return null;
                }

                return context.Mapper.Map<ralraRex.EDM.Common.Models.Contractor> (item);
            }
        }

        /// <summary>
        /// Reflection helper shared by the converters. It returns null when the runtime type has no
        /// public property with that name or when the value cannot be cast to T, so callers treat
        /// an absent member and a wrong choice type the same way.
        /// </summary>
        private static T GetPropertyValue<T> (object source, string propertyName) where T : class {
            var property = source.GetType ().GetProperty (propertyName);

            if (property == null) {
                return null;
            }

            var obj = property.GetValue (source, null);

            // The as-cast means a value of an unrelated type becomes null here instead of
            // throwing.
            return obj as T;
        }

        /// <summary>
        /// All maps are registered in the constructor. The converters look up the inner maps only
        /// when mapping runs, so the order of the CreateMap calls does not matter.
        /// </summary>
        public IncomingInvoiceMap () {
            #region Из приложения

            // Sender and Recipient are only created with their Id set. SenderStoreId is ignored:
            // the receiving store is the recipient's.
            CreateMap<IncomingInvoiceDto, IncomingInvoice> ()
                .ForPath (d => d.Sender.Id, opt => opt.MapFrom (src => src.SenderId))
                .ForPath (d => d.Recipient.Id, opt => opt.MapFrom (src => src.RecipientId))
                .ForMember (d => d.SenderStoreId, opt => opt.Ignore ());

            #endregion

            #region Схема ПокупкаПрод

            // Packing-list line item. Quantity is taken from the net amount transferred, and the
            // VAT sum is read directly from the document rather than computed.
            CreateMap<ФайлДокументСвДокПТПрКромеСодФХЖ2СвТов, IncomingInvoiceItem> ()
                .ForMember (d => d.GoodsName, opt => opt.MapFrom (src => src.НаимТов))
                .ForMember (d => d.GoodsCode, opt => opt.MapFrom (src => src.КодТов))
                .ForMember (d => d.Quantity, opt => opt.MapFrom (src => src.НеттоПередано))
                .ForMember (d => d.Unit, opt => opt.MapFrom (src => src.НаимЕдИзм))
                .ForMember (d => d.VatRate, opt => opt.MapFrom (src => src.НалСт))
                .ForMember (d => d.Price, opt => opt.MapFrom (src => src.Цена))
                .ForMember (d => d.SumWithVat, opt => opt.MapFrom (src => src.СтУчНДС))
                .ForMember (d => d.SumVat, opt => opt.MapFrom (src => src.СумНДС));

            // Shipper's legal-entity block. The ForAllMembers condition skips any member whose
            // source value is null, so that contractor field keeps its default instead of being
            // overwritten.
            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСвСвОргСвЮЛ, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // Consignee's legal-entity block, mapped with the same three fields and the same
            // null-skipping rule as the shipper.
            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСвСвОргСвЮЛ, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // Seller's legal-entity block, mapped with the same three fields and null-skipping
            // rule.
            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСвСвОргСвЮЛ, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // Buyer's legal-entity block, mapped with the same three fields and null-skipping
            // rule.
            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСвСвОргСвЮЛ, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // Party wrappers go through the two-level converter: ИдСв.Item must be СвОрг, and its
            // Item must be СвЮЛ. Any other choice at either level gives a null party.
            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСв, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСвСвОрг, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузОтпрИдСвСвОргСвЮЛ>> ();

            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСв, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСвСвОрг, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ГрузПолучИдСвСвОргСвЮЛ>> ();

            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСв, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСвСвОрг, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПродавецИдСвСвОргСвЮЛ>> ();

            CreateMap<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСв, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСвСвОрг, ФайлДокументСвДокПТПрКромеСвДокПТПрСодФХЖ1ПокупательИдСвСвОргСвЮЛ>> ();

            // Packing-list document. Sender is always the shipper here, with no fallback to the
            // seller as in the invoice scheme. Only the first element of Основание is read, and
            // Items map element by element through the line-item map above.
            CreateMap<ralraRex.EDM.Data.Models.Schemes.PackingList.Файл, IncomingInvoice> ()
                .ForMember (d => d.Number, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.ИдентДок.НомДокПТ))
                .ForMember (d => d.Date, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.ИдентДок.ДатаДокПТ))
                .ForMember (d => d.Sender, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.СодФХЖ1.ГрузОтпр.ИдСв))
                .ForMember (d => d.Recipient, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.СодФХЖ1.ГрузПолуч.ИдСв))
                .ForMember (d => d.Producer, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.СодФХЖ1.Продавец.ИдСв))
                .ForMember (d => d.Payer, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.СодФХЖ1.Покупатель.ИдСв))
                .ForMember (d => d.BaseDocumentDate, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.СодФХЖ1.Основание[0].ДатаОсн))
                .ForMember (d => d.BaseDocumentNumber, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СвДокПТПр.СодФХЖ1.Основание[0].НомОсн))
                .ForMember (d => d.SumWithVat, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СодФХЖ2.Всего.СтУчНДСВс))
                .ForMember (d => d.SumVat, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СодФХЖ2.Всего.СумНДСВс))
                .ForMember (d => d.Items, opt => opt.MapFrom (src => src.Документ.СвДокПТПрКроме.СодФХЖ2.СвТов));

            #endregion

            #region Схема УПД/АРМ_Счет

            // Invoice-scheme line item. The goods code and unit come from the nested ДопСведТов
            // block rather than from the item itself.
            CreateMap<ФайлДокументТаблСчФактСведТов, IncomingInvoiceItem> ()
            .ForMember (d => d.GoodsName, opt => opt.MapFrom (src => src.НаимТов))
            .ForMember (d => d.GoodsCode, opt => opt.MapFrom (src => src.ДопСведТов.КодТов))
            .ForMember (d => d.Quantity, opt => opt.MapFrom (src => src.КолТов))
            .ForMember (d => d.Unit, opt => opt.MapFrom (src => src.ДопСведТов.НаимЕдИзм))
            .ForMember (d => d.VatRate, opt => opt.MapFrom (src => src.НалСт))
            .ForMember (d => d.Price, opt => opt.MapFrom (src => src.ЦенаТов))
            .ForMember (d => d.SumWithVat, opt => opt.MapFrom (src => src.СтТовУчНал))
            .ForMember (d => d.SumVat, opt => opt.MapFrom (src => (src.СтТовУчНал - src.СтТовБезНДС)));

            // Shipper's СвЮЛУч block. Null source members are skipped, as in the packing-list
            // party maps.
            CreateMap<ФайлДокументСвСчФактГрузОтГрузОтпрИдСвСвЮЛУч, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // Consignee's СвЮЛУч block, mapped with the same three fields and null-skipping rule.
            CreateMap<ФайлДокументСвСчФактГрузПолучИдСвСвЮЛУч, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // Seller's СвЮЛУч block, mapped with the same three fields and null-skipping rule.
            CreateMap<ФайлДокументСвСчФактСвПродИдСвСвЮЛУч, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // Buyer's СвЮЛУч block, mapped with the same three fields and null-skipping rule.
            CreateMap<ФайлДокументСвСчФактСвПокупИдСвСвЮЛУч, Contractor> ()
                .ForMember (d => d.Inn, opt => opt.MapFrom (src => src.ИННЮЛ))
                .ForMember (d => d.Kpp, opt => opt.MapFrom (src => src.КПП))
                .ForMember (d => d.Name, opt => opt.MapFrom (src => src.НаимОрг))
                .ForAllMembers (opts => opts.Condition ((src, dest, srcMember) => srcMember != null));

            // The whole СвСчФакт section maps to a single contractor through the shipper-or-seller
            // converter; it is used for Sender only.
            CreateMap<ФайлДокументСвСчФакт, Contractor> ()
                .ConvertUsing<ContractorConverter> ();

            // Unwraps ГрузОт.Item only when it is a ГрузОтпр; any other choice gives null.
            CreateMap<ФайлДокументСвСчФактГрузОт, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвСчФактГрузОт, ФайлДокументСвСчФактГрузОтГрузОтпр>> ();

            // The invoice scheme has one wrapper level: ИдСв.Item must already be the СвЮЛУч
            // block.
            CreateMap<ФайлДокументСвСчФактГрузОтГрузОтпрИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвСчФактГрузОтГрузОтпрИдСв, ФайлДокументСвСчФактГрузОтГрузОтпрИдСвСвЮЛУч>> ();

            CreateMap<ФайлДокументСвСчФактГрузПолучИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвСчФактГрузПолучИдСв, ФайлДокументСвСчФактГрузПолучИдСвСвЮЛУч>> ();

            CreateMap<ФайлДокументСвСчФактСвПродИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвСчФактСвПродИдСв, ФайлДокументСвСчФактСвПродИдСвСвЮЛУч>> ();

            CreateMap<ФайлДокументСвСчФактСвПокупИдСв, Contractor> ()
                .ConvertUsing<ContractorConverter<ФайлДокументСвСчФактСвПокупИдСв, ФайлДокументСвСчФактСвПокупИдСвСвЮЛУч>> ();

            // Invoice document. Sender comes from the whole СвСчФакт so the converter can fall
            // back to the seller. The base document is the first ОснПер entry in the transfer
            // section, and the totals come from the ВсегоОпл row.
            CreateMap<ralraRex.EDM.Data.Models.Schemes.Invoice.Файл, IncomingInvoice> ()
                .ForMember (d => d.Number, opt => opt.MapFrom (src => src.Документ.СвСчФакт.НомерСчФ))
                .ForMember (d => d.Date, opt => opt.MapFrom (src => src.Документ.СвСчФакт.ДатаСчФ))
                .ForMember (d => d.Sender, opt => opt.MapFrom (src => src.Документ.СвСчФакт))
                .ForMember (d => d.Recipient, opt => opt.MapFrom (src => src.Документ.СвСчФакт.ГрузПолуч.ИдСв))
                .ForMember (d => d.Producer, opt => opt.MapFrom (src => src.Документ.СвСчФакт.СвПрод.ИдСв))
                .ForMember (d => d.Payer, opt => opt.MapFrom (src => src.Документ.СвСчФакт.СвПокуп.ИдСв))
                .ForMember (d => d.BaseDocumentDate, opt => opt.MapFrom (src => src.Документ.СвПродПер.СвПер.ОснПер[0].ДатаОсн))
                .ForMember (d => d.BaseDocumentNumber, opt => opt.MapFrom (src => src.Документ.СвПродПер.СвПер.ОснПер[0].НомОсн))
                .ForMember (d => d.SumWithVat, opt => opt.MapFrom (src => src.Документ.ТаблСчФакт.ВсегоОпл.СтТовУчНалВсего))
                .ForMember (d => d.SumVat, opt => opt.MapFrom (src => src.Документ.ТаблСчФакт.ВсегоОпл.СумНалВсего))
                .ForMember (d => d.Items, opt => opt.MapFrom (src => src.Документ.ТаблСчФакт.СведТов));

            #endregion
        }
    }
}
