/*
 * Validates a disassembling act and its items against fixed rules and a state contract. Validate
 * collects document-level and contract errors in one ValidationArgs and item summary warnings in
 * another, then lets ValidationUtils decide from both. ValidateItem is called per item and adds
 * the checks that match the validation level and the changed field name. The processing flag
 * chosen at construction turns the KIZ item check into an error and is passed on to the contract
 * validator. Scaling ratios read from the database are cached for the life of each validator
 * instance.
 */
namespace ralraRex.ActDisassembling.Client
{
    using ralraRex.ActDisassembling.BusinessObjects;
    using ralraRex.ActDisassembling.Client.Validation;
    using ralraRex.CommonEx;
    using ralraRex.CommonEx.Base.Validation;
    using ralraRex.CommonEx.Validation;
    using ralraRex.Contracts.Client.GosContract.BusinessObject;
    using ralraRex.Contracts.Client.GosContract.Client;
    using ralraRex.MetaData;
    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Server;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    public class ActDisassemblingValidator
    {
        private readonly SourceScalingRatioCache _cache;
        /// <summary>
        /// Fixed per instance; it selects error or warning for the KIZ check and is passed to the
        /// contract validator.
        /// </summary>
        private readonly bool _processing;

        public ActDisassemblingValidator(bool processing)
        {
            _processing = processing;
            _cache = new SourceScalingRatioCache();
        }

        public bool Validate(ACT_DISASSEMBLING obj, GOS_CONTRACT gosContract, GosContractDocValidator gosContractDocValidator)
        {
            // Errors and warnings are kept in separate args so
            // ContinueWithWarningsAndBreakOnErrors can treat them differently.
            ValidationArgs args = new ValidationArgs(obj);
            args.AddError(new InvalidStoreValidationError(obj));
            args.AddError(new InvalidDateValidationError(obj));
            args.AddError(new InvalidItemsCountValidationError(obj));

            ValidationArgs warnings = new ValidationArgs(obj);
            ValidationUtils.GetValidationItemSummaryWarnings(warnings, obj.Items);

            // Contract rules add to the error args, not to the warnings.
            gosContractDocValidator.ValidateDoc(gosContract, obj, args, _processing);

            return ValidationUtils.ContinueWithWarningsAndBreakOnErrors(new[] {args, warnings});

        }

        public void ValidateItem(ACT_DISASSEMBLING obj, GOS_CONTRACT gosContract, GosContractDocValidator gosContractDocValidator, ValidationArgs e)
        {
            // e.Item is cast before the switch, so it must be an item at every level; the contract
            // check after the switch also runs at every level.
            ACT_DISASSEMBLING_ITEM item = (ACT_DISASSEMBLING_ITEM)e.Item;
            switch (e.Level)
            {
                // At field level, only the checks tied to the changed field are added; a field
                // name not listed adds nothing here.
                case ValidationLevel.Field:
                    if (e.FieldName == "QUANTITY_FROM")
                    {

                        e.AddError(new InvalidLotRemainsValidationError(item));
                        e.AddError(new InvalidItemQuantityValidationError(item));
                    }
                    if (e.FieldName == "LOT_FROM")
                    {
                        e.AddError(new InvalidLotDocDateValidationError(obj.DATE, item.LOT_DOC_DATE));
                    }
                    if (e.FieldName == "SCALING_RATIO_FROM")
                    {
                        e.AddError(new InvalidItemSRFromValidationError(item));
                        e.AddError(new GardeliaInvalidScalingRationFromValidationError(_cache, item));
                    }
                    if (e.FieldName == "SCALING_RATIO_TO")
                    {
                        e.AddError(new InvalidItemSRToValidationError(item));
                    }
                    if (e.FieldName == "QUANTITY")
                    {
                        e.AddError(new InvalidItemSRFromToValidationError(item));
                    }
                    break;

                // At whole-item level, the balance check compares the item against all items of
                // the act, and the goods weight is checked.
                case ValidationLevel.ItemObject:
                    e.AddError(new BalanceOffBalanceValidationError(EBalanceOffBalanceDocument.ActDisassembling, obj.Items, item));
                    e.AddError(new InvalidGoodsWeightValidationError(item));
                    
                    if (_processing)
                    {
                        e.AddError(new InvalidActDisassemblingItemKizValidationError(obj, item));
                    }
                    else
                    {
                        e.AddError(new InvalidActDisassemblingItemKizValidationWarning(obj, item));    
                    }

                    break;
            }
            // Runs after the switch for every level, including levels the switch does not list.
            gosContractDocValidator.ValidateItem(gosContract, obj, e);
        }
        
        internal class SourceScalingRatioCache
        {
            /// <summary>
            /// Keyed by scaling ratio ID; a value is null for an ID without exactly one matching
            /// row.
            /// </summary>
            private readonly Dictionary<long, ScalingRatio> _cache;

            public SourceScalingRatioCache()
            {
                _cache = new Dictionary<long, ScalingRatio>();
            }

            public ScalingRatio Get(long idScalingRatio)
            {
                // ID 0 returns null without querying the database or touching the cache.
                if (idScalingRatio == 0)
                {
                    return null;
                }

                // A null from Load is stored too, so a missing ID is queried only once per cache.
                if (!_cache.ContainsKey(idScalingRatio))
                {
                    _cache.Add(idScalingRatio, Load(idScalingRatio));
                }

                return _cache[idScalingRatio];
            }

            public ScalingRatio Load(long idScalingRatio)
            {
                // The ID is passed as a BigInt parameter. Because Load is public, calling it
                // directly bypasses the cache.
                List<ScalingRatio> ratios = CustomDataService.ExecText(
                            @"SELECT NUMERATOR, DENOMINATOR FROM SCALING_RATIO WHERE ID_SCALING_RATIO = @ID",
                            CustomDataService.CreateNullableSqlParameter("@ID", System.Data.SqlDbType.BigInt, idScalingRatio)
                                ).AsCustomDataServiceReader<GenericCollectionDataLoader<ScalingRatio>>().Collection;

                // No row, or more than one, gives null, which the Gardelia check treats as an error.
                if (ratios.Count != 1)
                {
                    return null;
                }

                return ratios[0];
            }
        }

        /// <summary>
        /// Row shape for the query in Load; DataProperty maps each column to its property.
        /// </summary>
        internal class ScalingRatio
        {
            [DataProperty("NUMERATOR")]
            public Int32 Numerator { get; set; }

            [DataProperty("DENOMINATOR")]
            public Int32 Denominator { get; set; }
        }

        /// <summary>
        /// Forbids splitting a line again whose source unit is already a fraction; checked only
        /// with the Gardelia module licensed.
        /// </summary>
        internal class GardeliaInvalidScalingRationFromValidationError : SummaryValidationError
        {
            /// <summary>
            /// Both stay null when the module is unlicensed or the source ratio is acceptable.
            /// </summary>
            private readonly string message;
            private readonly string summaryMessage;

            public GardeliaInvalidScalingRationFromValidationError(SourceScalingRatioCache cache, ACT_DISASSEMBLING_ITEM item)
            {
                // Without the Gardelia licence, the constructor returns before any lookup.
                if (!LicenseChecker.TryModuleLicensed(LicensedModules.ModuleGardelia))
                {
                    return;
                }

                ScalingRatio sr = cache.Get(item.ID_SCALING_RATIO_FROM);
                // Example: ratio 1/1 passes; 1/2 or 0/1 sets both messages, as does a null from
                // the cache for ID 0 or for a missing row.
                if (sr == null || sr.Numerator < 1 || sr.Denominator != 1)
                {
                    message = "Повторная разукомплектация запрещена";
                    summaryMessage = "Повторная разукомплектация запрещена";
                }
            }

            public override string Message
            {
                get { return message; }
            }

            public override string SummaryMessage
            {
                get { return summaryMessage; }
            }
        }
    }
}
