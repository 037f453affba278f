/*
 * Validation rules for a movement document, which moves goods from one store to another. Each
 * class checks the document in its constructor and sets _message only when a rule is broken. The
 * checks cover the choice of stores, barcodes for stock-robot stores, marked (IS_KIZ) items, the
 * document date and off-balance goods. The barcode error and warning use opposite conditions, so
 * for a given user at most one of them fires. Several constructors load stores, contractors or
 * items through business-logic objects, so creating them hits the database.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Movement.BusinessObjects;
using ralraRex.Movement.Server;
using ralraRex.StockRobot;
using ralraRex.NortaVel.UI;

namespace ralraRex.Movement.Client.Validation
{
    /// <summary>
    /// Rules are checked in a fixed order, and each failure returns at once, so only the first
    /// broken rule is reported: missing stores, same store, another pharmacy's store, a replication
    /// conflict, then the caller's contractor rule.
    /// </summary>
    internal class InvalidStoreValidationError : BaseValidationError
    {
        /// <summary>
        /// Yields a row with 1 only when the store exists and its ID_CONTRACTOR equals
        /// dbo.FN_CONST_CONTRACTOR_SELF().
        /// </summary>
        private const string Query =
            "SELECT 1 FROM STORE WHERE ID_STORE = @id AND ID_CONTRACTOR = dbo.FN_CONST_CONTRACTOR_SELF()";

        /// <summary>
        /// creationControlFunc receives the sender's and receiver's contractor ids, looked up from
        /// the two stores, and returning false rejects the pair.
        /// </summary>
        public InvalidStoreValidationError(MOVEMENT obj, Func<long, long, bool> creationControlFunc)
        {
            if (obj.ID_STORE_FROM <= 0)
            {
                _message = "Не указан склад отправителя";
                return;
            }
            if (obj.ID_STORE_TO <= 0)
            {
                _message = "Не указан склад получателя";
                return;
            }
            // Both ids are already known to be positive here, because of the returns above.
            if (obj.ID_STORE_FROM == obj.ID_STORE_TO && obj.ID_STORE_FROM > 0)
            {
                _message = "Склад отправителя и склад получателя совпадают";
                return;
            }
            // The own-pharmacy check runs only when the SecondPharmacy module is licensed, and
            // admins skip it.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.SecondPharmacy) &&
                !SecurityContextEx.Context.User.Is_admin)//отключать контроль  для админов
            {
                if (!StoreContractorIsSelf(obj.ID_STORE_FROM) || !StoreContractorIsSelf(obj.ID_STORE_TO))
                {
                    _message = "Нельзя перемещать со складов/на склады других аптек";
                    return;
                }
            }
            // Runs before the contractor rule, so a replicated document whose receiving store
            // changed gets this message instead.
            if (IsStoreToHasBeenChanged8DocHasBeenReplicated(obj.ID_MOVEMENT_GLOBAL, obj.ID_STORE_TO))
            {
                _message = "Запрещена смена склада, если при этом меняется контрагент и документ был реплицирован";
                return;
            }
            var server = new MOVEMENT_BL();
            if (!creationControlFunc(server.GetContractorId(obj.ID_STORE_FROM), server.GetContractorId(obj.ID_STORE_TO)))
            {
                _message = "Разрешено выбирать аптеку-получателя, только если контрагент \"Мы\" и в карточке аптеки-получателя в поле \"Родительский контрагент\" указана аптека-отправитель.";
            }
        }

        private static bool StoreContractorIsSelf(long idStore)
        {
            // The store id is passed as a BigInt parameter rather than spliced into the SQL text.
            return Utils.GetBool(CustomDataService.ExecText(Query, new[]
            {
                CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.BigInt, idStore),
            }).AsScalar());
        }

        private static bool IsStoreToHasBeenChanged8DocHasBeenReplicated(Guid idMovementGlobal, long idStoreTo)
        {
            var serverBl = new MOVEMENT_BL();
            return serverBl.IsStoreToHasBeenChanged8DocHasBeenReplicated(idMovementGlobal, idStoreTo);
        }
    }

    internal class InvalidUnprocHospitalAptekaValidationError : BaseValidationError
    {
        public InvalidUnprocHospitalAptekaValidationError(MOVEMENT obj)
        {
            // The check applies only when the receiving store loads and is a hospital pharmacy;
            // with no marked items it passes.
            var store = new STORE_BL().Load(obj.ID_STORE_TO) as STORE;
            if (store != null && store.IS_HOSPITAL_APTEKA)
            {
                if (obj.Items.Any(i => i.IS_KIZ))
                {
                    _message = "Нельзя отменить отработку перемещения с участием маркированных товаров на склад больничной аптеки";
                }
            }
        }
    }

    internal class ItemHasNoBarcodeValidationError : BaseSummaryValidationError
    {
        public ItemHasNoBarcodeValidationError(MOVEMENT obj, MOVEMENT_ITEM movementItem)
        {
            // For a non-admin user with Gspo off, a stock-robot receiving store turns a missing
            // barcode into an error. With Gspo on, or for an admin, the matching warning class
            // reports it instead.
            if (RobotManager.Instance.IsStockRobot(obj.ID_STORE_TO) && !MovementItemUtils.Gspo && !SecurityContextEx.Context.User.Is_admin)
            {
                if (!MovementItemUtils.HasBarcode(movementItem.ID_GOODS, obj.ID_STORE_TO))
                {
                    _message = "Для товара не найден внешний штрихкод или он не соответствует правилам EAN13.";
                    // The summary text stands for every failing item at once, while _message
                    // describes one item.
                    _summaryMessage = "Для некоторых товаров в документе не указан внешний штрихкод или он не соответствует правилам.";
                }
            }
        }
    }

    internal class ItemHasNoBarcodeValidationWarning : BaseValidationWarning
    {
        public ItemHasNoBarcodeValidationWarning(MOVEMENT obj, MOVEMENT_ITEM movementItem)
        {
            if (RobotManager.Instance.IsStockRobot(obj.ID_STORE_TO) && (MovementItemUtils.Gspo || SecurityContextEx.Context.User.Is_admin))
            {
                if (!MovementItemUtils.HasBarcode(movementItem.ID_GOODS, obj.ID_STORE_TO))
                {
                    _message = "Для товара не найден внешний штрихкод или он не соответствует правилам EAN13.";
                }
            }
        }
    }

    internal class MovementWithKizItemsValidationError : BaseValidationError
    {
        public MovementWithKizItemsValidationError(MOVEMENT obj)
        {
            // Any marked items recorded for the document's global id block cancelling its
            // processing.
            var items = new MOVEMENT_BL().LoadKizItems(obj.ID_MOVEMENT_GLOBAL);
            if (items.Any())
            {
                _message = "Отработку документа нельзя отменить, так как он уже зарегистрирован в системе МДЛП";
            }
        }
    }

    internal class SameInnAndDifferentKizCodesValidationError : BaseValidationError
    {
        public SameInnAndDifferentKizCodesValidationError(MOVEMENT obj)
        {
            // Passes at once when no item is marked, or when every marked item's QUANTITY equals
            // the sum of its scanned codes' quantities (e.g. 3 = 1 + 2).
            if (obj.Items.All(x => !x.IS_KIZ))
            {
                return;
            }

            if (!obj.Items.Exists(x => x.IS_KIZ && x.QUANTITY != x.Kiz.Sum(y => y.QUANTITY)))
            {
                return;
            }

            // If either store cannot be loaded, the check passes silently instead of reporting an
            // error.
            var storeFrom = new STORE_BL().Load(obj.ID_STORE_FROM) as STORE;
            if (storeFrom == null)
            {
                return;
            }
            var storeTo = new STORE_BL().Load(obj.ID_STORE_TO) as STORE;
            if (storeTo == null)
            {
                return;
            }

            var storeFromContractor = new CONTRACTOR_BL().Load(storeFrom.ID_CONTRACTOR) as CONTRACTOR;
            var storeToContractor = new CONTRACTOR_BL().Load(storeTo.ID_CONTRACTOR) as CONTRACTOR;
            string storeFromInn = storeFromContractor.INN;
            string storeToInn = storeToContractor.INN;
            string storeFromKizCode = storeFromContractor.KIZ_CODE;
            string storeToKizCode = storeToContractor.KIZ_CODE;
            // Example: both contractors have the same INN but different KIZ_CODE values, so codes
            // must be scanned. With equal KIZ_CODE values, or different INNs, the check passes.
            if (storeFromInn == storeToInn && storeFromKizCode != storeToKizCode)
            {
                _message = "Нужно отсканировать КИЗы";
            }
        }
    }

    internal class SameInnAndDifferentKizCodesValidationWarning : BaseValidationWarning
    {
        public SameInnAndDifferentKizCodesValidationWarning(MOVEMENT obj)
        {
            // Builds the full error check and copies its message, so the same loads run again and
            // the warning text matches the error text exactly.
            _message = new SameInnAndDifferentKizCodesValidationError(obj).Message;
        }
    }

    internal class InvalidDateValidationError : BaseValidationError
    {
        public InvalidDateValidationError(MOVEMENT obj)
        {
            if (DateEmpty(obj.DATE))
            {
                _message = "Не указана дата документа";
            }
        }

        /// <summary>
        /// Treats any value at or outside the SqlDateTime range as empty. For example,
        /// default(DateTime) (year 1) falls below SqlDateTime.MinValue (year 1753), so it counts as
        /// no date.
        /// </summary>
        public static bool DateEmpty(DateTime dateTime)
        {
            return dateTime <= System.Data.SqlTypes.SqlDateTime.MinValue.Value ||
                   dateTime >= System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
        }
    }

    internal class InvalidStoreToOffBalanceValidationError : BaseValidationError
    {
        /// <summary>
        /// Unlike the INN check, a receiving store or store type that cannot be found is reported
        /// as an error here.
        /// </summary>
        public InvalidStoreToOffBalanceValidationError(MOVEMENT movement)
        {
            var storeTo = new STORE_BL().Load(movement.ID_STORE_TO) as STORE;
            if (storeTo == null)
            {
                _message = "Не найден склад получателя для проверки \"Склад для товара с признаком \"Забаланс\"";
                return;
            }

            var storeType = new STORE_TYPE_BL().Load(storeTo.ID_STORE_TYPE_GLOBAL);
            if (storeType == null)
            {
                _message = "Не найден тип склада получателя для проверки \"Склад для товара с признаком \"Забаланс\"";
                return;
            }

            // Example: an off-balance item sent to a MAIN-type store named "Основной склад" fails.
            // A name containing "Агентский договор" in any letter case passes, because of ToLower.
            if (movement.Items.Any(i => i.OFF_BALANCE) && storeType.MNEMOCODE == "MAIN"
                && !storeTo.NAME.ToLower().Contains("агентский договор"))
            {
                _message = "Запрещено перемещать товар с признаком \"Забаланс\" на склады с типом \"Основной\", " +
                           "не содержащие в наименовании \"Агентский договор\".";
            }
        }
    }
}
