/*
 * Maps each TypeSupplierDataCheck value to a fixed mnemocode string, maps such a string back to a
 * value, and supplies the parameter object each check uses. The constructor is the one place that
 * derives Mnemocode from Type. Parse reuses it by building a description for each enum value and
 * comparing codes, so a code added in the constructor can be parsed with no other change.
 * CreateParameter switches on the same Type to return the matching ISupplierDataCheckParameter;
 * several of these are a UnifiedParameter wrapping a logic class type. Two descriptions are equal
 * when their types are equal, so instances can act as dictionary or set keys.
 */
using System;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    /// <summary>
    /// Контроль поставщика
    /// </summary>
    public class SupplierDataCheckDescription
    {
        /// <summary>
        /// Builds the description for one check type: Type is stored, then Mnemocode is chosen by
        /// an explicit case for each check. Parse matches these strings literally, so editing one
        /// changes which stored text maps back to the type. Several codes do not mirror the member
        /// name; for example, CheckKizGTINDirectAccept gives "CHK_KIZ_GTIN". Search by the code
        /// string, not by the member name.
        /// </summary>
        public SupplierDataCheckDescription(TypeSupplierDataCheck type)
        {
            // Type is assigned before the switch and cannot change afterwards, because its setter
            // is private.
            Type = type;
            // Each case assigns Mnemocode once and breaks, and the default covers every other
            // value, so Mnemocode is always set when the constructor returns.
            switch (type)
            {
                case TypeSupplierDataCheck.SupplierVatDiffersGoodsVat:
                    Mnemocode = "SUPPLIER_GOODS_VAT_DIFFERS_GOODS_VAT";
                    break;
                case TypeSupplierDataCheck.RetailVatDiffersGoodsVat:
                    Mnemocode = "RETAIL_GOODS_VAT_DIFFERS_GOODS_VAT";
                    break;
                case TypeSupplierDataCheck.SupplierAdpriceOverMax4ImportantGoods:
                    Mnemocode = "SUPPLIER_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.EmptyProducerPrice4ImportantGoods:
                    Mnemocode = "EMPTY_PRODUCER_PRICE_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.AbsentAPAUGoods:
                    Mnemocode = "ABSENT_AP_AU_GOODS";
                    break;
                case TypeSupplierDataCheck.AbsentRegisterPrice4ImportantGoods:
                    Mnemocode = "ABSENT_REGISTER_PRICE_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.ProducerPriceGTRegisterPrice4ImportantGoods:
                    Mnemocode = "PRODUCER_PRICE_GT_REGISTER_PRICE_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.SupplierAdpriceOverMax4GoodsKind:
                    Mnemocode = "SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_KIND";
                    break;
                case TypeSupplierDataCheck.SupplierAdpriceOverMax4GoodsGroup:
                    Mnemocode = "SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_GROUP";
                    break;
                case TypeSupplierDataCheck.InvoiceAlreadyLoaded:
                    // InvoiceAlreadyLoadedCheckLogic reads its configuration record with the same
                    // literal key, so the two strings must stay equal.
                    Mnemocode = "INVOICE_ALREADY_LOADED";
                    break;
                case TypeSupplierDataCheck.ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdpr:
                    // This code contains '>' and '&'; Parse compares it as plain text, ignoring
                    // case.
                    Mnemocode = "PRODPR>REESTRPR&SUPADPRFROMREESTRPR>MAXSUPADPR";
                    break;
                case TypeSupplierDataCheck.MaxPrice4ImportantGoods:
                    Mnemocode = "MAX_PRICE_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.EmptyBestBefore:
                    Mnemocode = "EMPTY_BEST_BEFORE";
                    break;
                case TypeSupplierDataCheck.AbsentAPAUABCDSGoods:
                    Mnemocode = "ABSENT_APAUABCDS_GOODS";
                    break;
                case TypeSupplierDataCheck.MovementOfXGroupGoods:
                    Mnemocode = "MOVEMENT_XGROUP_GOODS";
                    break;
                case TypeSupplierDataCheck.AbsentRKGoods:
                    Mnemocode = "ABSENT_RK_GOODS";
                    break;
                case TypeSupplierDataCheck.WarnGoodsDefect:
                    Mnemocode = "WARN_GOODS_DEFECT";
                    break;
                case TypeSupplierDataCheck.VatDoesNotMatchNoVat:
                    Mnemocode = "VAT_DOES_NOT_MATCH_NOVAT";
                    break;
                case TypeSupplierDataCheck.SumLimitExceeding:
                    Mnemocode = "SUM_LIMIT_EXCEEDING";
                    break;
                case TypeSupplierDataCheck.BelowCostPrice:
                    Mnemocode = "BELOW_COST_PRICE";
                    break;
                case TypeSupplierDataCheck.MedLicense:
                    Mnemocode = "MED_LICENSE";
                    break;
                case TypeSupplierDataCheck.FarmLicense:
                    Mnemocode = "FARM_LICENSE";
                    break;
                case TypeSupplierDataCheck.IncorrectRegisterPriceOfImportantGoods:
                    Mnemocode = "INCORRECT_REGISTER_PRICE_OF_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.RetailPriceNotMatchGosContract:
                    Mnemocode = "RETAIL_PRICE_NOT_MATCH_GOSCONTRACT";
                    break;
                case TypeSupplierDataCheck.SupplierPriceVatOverMax4ImportantGoods:
                    Mnemocode = "SUPPLIER_PRICE_VAT_OVER_MAX_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.RetailAdpriceOverMax4ImportantGoods:
                    Mnemocode = "RETAIL_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.RetailPriceVatOverMax4ImportantGoods:
                    Mnemocode = "RETAIL_PRICE_VAT_OVER_MAX_4_IMPORTANT_GOODS";
                    break;
                case TypeSupplierDataCheck.SameStoreType:
                    Mnemocode = "SAME_STORE_TYPE";
                    break;
                case TypeSupplierDataCheck.GosContractSpecification:
                    Mnemocode = "GOS_CONTRACT_SPECIFICATION";
                    break;
                case TypeSupplierDataCheck.RetailOverGosContractSpec:
                    Mnemocode = "RETAIL_OVER_GOS_CONTRACT_SPEC";
                    break;
                case TypeSupplierDataCheck.MinPercMarkupOfOutsideOrders:
                    Mnemocode = "MIN_PERC_MARKUP_OUTSIDE_ORDERS";
                    break;
                case TypeSupplierDataCheck.Supplier18To20Vat:
                    Mnemocode = "SUPPLIER_18_TO_20_VAT";
                    break;
                case TypeSupplierDataCheck.RetailPriceOverGosContractPrice:
                    Mnemocode = "RETAIL_PRICE_OVER_GOS_CONTRACT_PRICE";
                    break;
                case TypeSupplierDataCheck.RegisterPriceNotExistsInDb:
                    Mnemocode = "REGISTER_PRICE_NOT_EXISTS_IN_DB";
                    break;
                case TypeSupplierDataCheck.RegisterPriceFaultByDate:
                    Mnemocode = "REGISTER_PRICE_FAULT_BY_DATE";
                    break;
                case TypeSupplierDataCheck.SupplierPriceVatNotMatchGoscontractPrice:
                    Mnemocode = "SUPPLIER_PRICE_VAT_NOT_MATCH_GOSCONTRACT_PRICE";
                    break;
                case TypeSupplierDataCheck.MatchingDetailsElectronicDocumentAndIncomingDocument:
                    Mnemocode = "MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT";
                    break;
                case TypeSupplierDataCheck.SpecialGoodsChecker:
                    Mnemocode = "SPECIAL_GOODS_CHECKER";
                    break;
                case TypeSupplierDataCheck.DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItem:
                    Mnemocode = "DISCREPANCY_BETWEEN_ISKIZ_VALUE_IN_GOODS_AND_IN_INVOICE_ITEM";
                    break;
                case TypeSupplierDataCheck.CheckKizCode:
                    Mnemocode = "CHK_KIZ_CODE";
                    break;
                case TypeSupplierDataCheck.CheckKizCodeSup:
                    Mnemocode = "CHK_KIZ_CODE_SUP";
                    break;
                case TypeSupplierDataCheck.CheckKizAcceptionType:
                    Mnemocode = "CHK_KIZ_ACCEPTION_TYPE";
                    break;
                case TypeSupplierDataCheck.CheckKizGTINDirectAccept:
                    Mnemocode = "CHK_KIZ_GTIN";
                    break;
                case TypeSupplierDataCheck.CheckKizAccessible: 
                    Mnemocode = "CHK_KIZ_ACCESSIBLE";
                    break;
                case TypeSupplierDataCheck.CheckKizGTINBackAccept: 
                    Mnemocode = "CHK_KIZ_GTIN_BACK_ACCEPT";
                    break;
                case TypeSupplierDataCheck.ProductionGoodsCheckGkSpecification: 
                    Mnemocode = "PRODUCTION_GOODS_CHECK_GK_SPECIFICATION";
                    break;
                case TypeSupplierDataCheck.CheckKizScanOnImportRemainsProc: 
                    Mnemocode = "CHK_KIZ_SCAN_ON_IMPORT_REMAINS_PROC";
                    break;
                case TypeSupplierDataCheck.CompareSupplierToLotWinnerGosContract: 
                    // Uses the digit 2 where the member name says To; Parse knows only the code
                    // string.
                    Mnemocode = "COMP_SUPPLIER_2_LOT_WINNER_GOS_CONTRACT";
                    break;
                case TypeSupplierDataCheck.CheckAgentContractStore: 
                    Mnemocode = "CHK_AGENT_CONTRACT_STORE";
                    break;
                case TypeSupplierDataCheck.CheckKizDoubleInInvoice: 
                    Mnemocode = "CHK_DOUBLE_KIZ_IN_INVOICE";
                    break;
                // Both DiCancel members use their enum names as codes, so renaming either member
                // changes the code they store and are parsed by.
                case TypeSupplierDataCheck.DiCancelExceedsThreshold:
                case TypeSupplierDataCheck.DiCancelExceedsRegistryValue:
                    Mnemocode = type.ToString();
                    break;
                default:
                    // Field tags of the parts' check items (members from 100 on, not checks) take their
                    // own names, so that a stored "NONE" still parses to None.
                    Mnemocode = type != TypeSupplierDataCheck.None && (int)type >= 100 ? type.ToString() : "NONE";
                    break;
            }
        }

        /// <summary>
        /// Тип контроля
        /// </summary>
        public TypeSupplierDataCheck Type { get; private set; }

        /// <summary>
        /// Set only in the constructor and derived only from Type. It is the text Parse matches,
        /// and it is "NONE" for any member that has no case of its own and is below 100.
        /// </summary>
        public string Mnemocode { get; private set; }

        /// <summary>
        /// Looks up a description by its code with a linear scan. For each enum value except None
        /// it builds a description and compares its Mnemocode, ignoring case under the invariant
        /// culture, and returns the first match. For example, Parse("empty_best_before") returns
        /// the EmptyBestBefore description. An unmatched code falls through to a None description,
        /// never to null.
        /// </summary>
        public static SupplierDataCheckDescription Parse(string mnemocode)
        {
            // Enum.GetValues returns the values sorted by the unsigned magnitude of their numbers,
            // which fixes which member wins if two ever share a code.
            var types = Enum.GetValues(typeof(TypeSupplierDataCheck));
            foreach (TypeSupplierDataCheck type in types)
            {
                // None is skipped so the scan never returns it as a match; it is only the fallback
                // after the loop.
                if (type == TypeSupplierDataCheck.None)
                {
                    continue;
                }

                // Each pass builds a new description, so the constructor stays the single source
                // of codes, at the cost of one object per enum value tried.
                var desc = new SupplierDataCheckDescription(type);
                // When mnemocode is null, string.Equals with a comparison type returns false
                // instead of throwing, so a null code reaches the None fallback.
                if (desc.Mnemocode.Equals(mnemocode, StringComparison.InvariantCultureIgnoreCase))
                {
                    return desc;
                }
            }
            return new SupplierDataCheckDescription(TypeSupplierDataCheck.None);
        }

        /// <summary>
        /// Equality looks only at Type; Mnemocode is derived from Type, so comparing it too would
        /// add nothing.
        /// </summary>
        protected bool Equals(SupplierDataCheckDescription other)
        {
            return Type == other.Type;
        }

        /// <summary>
        /// Null is never equal, the same reference always is, and an object of a different runtime
        /// type, including a subclass, is unequal even when its Type matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Comparing GetType results instead of using 'is' keeps Equals symmetric between this
            // class and any derived class.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail here because the runtime types were just matched.
            return Equals((SupplierDataCheckDescription)obj);
        }

        /// <summary>
        /// The enum's integer value serves as the hash. This agrees with Equals, since equal
        /// descriptions share a Type and so share the same int.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)Type;
        }

        /// <summary>
        /// Returns a new parameter object on every call, chosen by Type alone. Most checks get
        /// their own parameter class; the Kiz checks and two others get a UnifiedParameter that
        /// carries the type of the logic class doing the check. Any Type without a case here,
        /// including None and the two DiCancel members, gets a NoneParameter.
        /// </summary>
        public ISupplierDataCheckParameter CreateParameter()
        {
            switch (Type)
            {
                case TypeSupplierDataCheck.SupplierVatDiffersGoodsVat:
                    return new SupplierVatDiffersGoodsVat();
                case TypeSupplierDataCheck.RetailVatDiffersGoodsVat:
                    return new RetailVatDiffersGoodsVat();
                case TypeSupplierDataCheck.SupplierAdpriceOverMax4ImportantGoods:
                    return new SupplierAdpriceOverMax4ImportantGoodsParameter();
                case TypeSupplierDataCheck.EmptyProducerPrice4ImportantGoods:
                    return new EmptyProducerPriceCheckParameter();
                case TypeSupplierDataCheck.AbsentAPAUGoods:
                    return new AbsentAPAUGoodsParameter();
                case TypeSupplierDataCheck.AbsentRegisterPrice4ImportantGoods:
                    return new AbsentRegisterPrice4ImportantGoodsParameter();
                case TypeSupplierDataCheck.ProducerPriceGTRegisterPrice4ImportantGoods:
                    return new ProducerPriceGTRegisterPrice4ImportantGoodsParameter();
                case TypeSupplierDataCheck.SupplierAdpriceOverMax4GoodsKind:
                    return new GoodsKindAdpriceSchemaParameter();
                case TypeSupplierDataCheck.SupplierAdpriceOverMax4GoodsGroup:
                    return new GoodsGroupAdpriceSchemaParameter();
                case TypeSupplierDataCheck.InvoiceAlreadyLoaded:
                    // InvoiceAlreadyLoaded gets its own parameter object here, although
                    // InvoiceAlreadyLoadedCheckLogic.InitParameters ignores whatever it is given.
                    return new InvoiceAlreadyLoadedSchemaParameter();
                case TypeSupplierDataCheck.ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdpr:
                    return new ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam();
                case TypeSupplierDataCheck.MaxPrice4ImportantGoods:
                    return new MaxPrice4ImportantGoodsParameter();
                case TypeSupplierDataCheck.EmptyBestBefore:
                    return new EmptyBestBeforeParameter();
                case TypeSupplierDataCheck.AbsentAPAUABCDSGoods:
                    return new AbsentAPAUABCDSGoodsParameter();
                case TypeSupplierDataCheck.MovementOfXGroupGoods:
                    return new MovementOfXGroupGoodsParameter();
                case TypeSupplierDataCheck.AbsentRKGoods:
                    return new AbsentRKGoodsParameter();
                case TypeSupplierDataCheck.WarnGoodsDefect:
                    return new WarnGoodsDefectParameter();
                case TypeSupplierDataCheck.VatDoesNotMatchNoVat:
                    // VatDoesNotMatchNoVat uses CalcAccuracyParameter, not a class named after the
                    // check.
                    return new CalcAccuracyParameter();
                case TypeSupplierDataCheck.SumLimitExceeding:
                    return new SumLimitParameter();
                case TypeSupplierDataCheck.BelowCostPrice:
                    return new BelowCostPriceParameter();
                case TypeSupplierDataCheck.MedLicense:
                    return new MedLicenseParameter();
                case TypeSupplierDataCheck.FarmLicense:
                    return new FarmLicenseParameter();
                case TypeSupplierDataCheck.IncorrectRegisterPriceOfImportantGoods:
                    return new IncorrectRegisterPriceOfImportantGoodsParameter();
                case TypeSupplierDataCheck.RetailPriceNotMatchGosContract:
                    return new RetailPriceNotMatchGosContractParameter();
                case TypeSupplierDataCheck.RetailAdpriceOverMax4ImportantGoods:
                    return new RetailAdpriceOverMax4ImportantGoodsParameter();
                case TypeSupplierDataCheck.RetailPriceVatOverMax4ImportantGoods:
                    return new RetailPriceVatOverMax4ImportantGoodsParameter();
                case TypeSupplierDataCheck.SameStoreType:
                    return new SameStoreTypeParameter();
                case TypeSupplierDataCheck.GosContractSpecification:
                    return new GosContractSpecificationParameter();
                case TypeSupplierDataCheck.RetailOverGosContractSpec:
                    return new RetailOverGosContractSpecParameter();
                case TypeSupplierDataCheck.MinPercMarkupOfOutsideOrders:
                    return new MinPercMarkupOfOutsideOrdersParameter();
                case TypeSupplierDataCheck.Supplier18To20Vat:
                    return new Supplier18To20VatParameter();
                case TypeSupplierDataCheck.RetailPriceOverGosContractPrice:
                    return new RetailPriceOverGosContractPriceParameter();
                case TypeSupplierDataCheck.RegisterPriceNotExistsInDb:
                    return new RegisterPriceNotExistsInDbParameter();
                case TypeSupplierDataCheck.RegisterPriceFaultByDate:
                    return new RegisterPriceFaultByDateParameter();
                case TypeSupplierDataCheck.SupplierPriceVatNotMatchGoscontractPrice:
                    return new SupplierPriceVatNotMatchGoscontractPriceParameter();
                case TypeSupplierDataCheck.MatchingDetailsElectronicDocumentAndIncomingDocument:
                    return new MatchingDetailsElectronicDocumentAndIncomingDocumentParameter();
                case TypeSupplierDataCheck.SpecialGoodsChecker:
                    return new SpecialGoodsCheckerParameter();
                case TypeSupplierDataCheck.DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItem:
                    return new DiscrepancyBetweenIsKizValueInGoodsAndInInvoiceItemParameter();
                case TypeSupplierDataCheck.CheckKizCode:
                    // UnifiedParameter receives a System.Type, not an instance; nothing here
                    // constructs the logic class.
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.KizCodeLogic));
                case TypeSupplierDataCheck.CheckKizCodeSup:
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.KizCodeSupLogic));
                case TypeSupplierDataCheck.CheckKizAcceptionType:
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.KizAcceptionTypeLogic));
                case TypeSupplierDataCheck.CheckKizGTINDirectAccept:
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.KizGtinDirectAcceptLogic));
                case TypeSupplierDataCheck.CheckKizAccessible:
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.KizAccessibleLogic));
                case TypeSupplierDataCheck.CheckKizGTINBackAccept:
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.KizGtinBackAcceptLogic));
                case TypeSupplierDataCheck.CheckKizScanOnImportRemainsProc: 
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.CheckKizScanOnImportRemainsProcLogic));
                case TypeSupplierDataCheck.CompareSupplierToLotWinnerGosContract: 
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.CompareSupplierToLotWinnerGosContractLogic));
                case TypeSupplierDataCheck.CheckAgentContractStore: 
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.CheckAgentContractStoreLogic));
                case TypeSupplierDataCheck.CheckKizDoubleInInvoice:
                    return new UnifiedParameter(typeof(SupplierDataCheckLogic.Kiz.KizDoubleInInvoiceLogic));
                default:
                    return new NoneParameter();
            }
        }
    }
}
