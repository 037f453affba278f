/*
 * Builds and sends Prisma event packets for the current cash register and user. A caller fills the
 * public CurrentEvent package field by field and calls SendCurrent, which sends it and then
 * replaces it with an empty package. SendPackage sends any package without touching CurrentEvent.
 * Each send adds the register number and the cashier code and name, read fresh on every call, and
 * passes everything to the PrismaConnectManager created in the constructor. The enums hold the
 * numeric event codes sent as the packet mode and the result codes returned.
 */
using ralraRex.ARMCasher;
using ralraRex.ARMCommon.Config;
using System;
using System.Net;

namespace ralraRex.ARMPrisma
{
    public class PrismaSession
    {
        /// <summary>
        /// These three are computed on every access, so a change of register or logged-in user
        /// shows in the next packet. The connect manager cuts them to 6, 20 and 30 characters.
        /// </summary>
        public string NumKKM => Convert.ToString(AppConfigManager.IdCashRegister);
        public string CashierCode => ArmSecurityManager.CurrentUserId.ToString();
        public string CashierName => ArmSecurityManager.CurrentUserName;

        /// <summary>
        /// Replaced after every SendCurrent, so a reference a caller kept still points to the sent
        /// package, not to the new one.
        /// </summary>
        public PrismaEventPackage CurrentEvent = new PrismaEventPackage();
        private readonly PrismaConnectManager _connectManager;

        /// <summary>
        /// Creating the connect manager loads the native DLL and throws if it is missing, so no
        /// session exists without it.
        /// </summary>
        public PrismaSession(IPAddress ServerIP, UInt16 Port)
        {
            _connectManager = new PrismaConnectManager(ServerIP, Port);
        }

        /// <summary>
        /// The reset runs only after SendPackage returns. The package is therefore cleared whatever
        /// the answer, even a failure code, but stays in place if sending throws.
        /// </summary>
        public PrismaAnswer SendCurrent()
        {
            PrismaAnswer ret = SendPackage(CurrentEvent);
            CurrentEvent = new PrismaEventPackage();
            return ret;
        }

        public PrismaAnswer SendPackage(PrismaEventPackage Pkg)
        {
            // A null package is not sent; the caller gets UNKNOWN, which has the same value as
            // PrismaNok.
            if (Pkg == null)
                return PrismaAnswer.UNKNOWN;

            // ChequeNumber goes out as CK_Number, ChequeItemPosition as Count and ChequeSum as
            // Sum.
            return Send(
                        Pkg.buisnessEventType,
                        Pkg.ChequeNumber,
                        Pkg.ChequeItemPosition,
                        Pkg.BarCode,
                        Pkg.GoodsItem,
                        Pkg.GoodsName,
                        Pkg.GoodsPrice,
                        Pkg.GoodsQuant,
                        Pkg.GoodsSum,
                        Pkg.ChequeSum,
                        Pkg.CardType,
                        Pkg.CardNumber,
                        Pkg.DiscStr,
                        Pkg.DiscSum
                        );
        }

        private PrismaAnswer Send(
                                PrismaEvents buisnessEventType,
                                Int64 CK_Number,
                                UInt16 ChequeItemPosition,
                                string BarCode,
                                string GoodsItem,
                                string GoodsName,
                                double GoodsPrice,
                                double GoodsQuant,
                                double GoodsSum,
                                double Sum,
                                string CardType,
                                string CardNumber,
                                double DiscStr,
                                double DiscSum
                                )
        {
            // The event type is cast to UInt16 and becomes the Mode argument; for example,
            // CashSale sends 37.
            return _connectManager.Send(
                                        NumKKM,
                                        (UInt16)buisnessEventType,
                                        CashierCode,
                                        CashierName,
                                        CK_Number,
                                        ChequeItemPosition,
                                        BarCode,
                                        GoodsItem,
                                        GoodsName,
                                        GoodsPrice,
                                        GoodsQuant,
                                        GoodsSum,
                                        Sum,
                                        CardType,
                                        CardNumber,
                                        DiscStr,
                                        DiscSum
                                        );
        }
    }

    /// <summary>
    /// Plain data holder for one event. Fields that are never set keep their defaults, so strings
    /// go out empty and numbers as 0. An unset buisnessEventType sends 0, which no PrismaEvents
    /// member names. Text over the connect manager's limits is truncated: BarCode 13, GoodsItem and
    /// GoodsName 30, CardType 3 and CardNumber 20 characters.
    /// </summary>
    public class PrismaEventPackage
    {
        /// <summary>
        /// Тип события
        /// </summary>
        public PrismaEvents buisnessEventType;
        /// <summary>
        /// Номер чека
        /// </summary>
        public Int64 ChequeNumber;

        /// <summary>
        /// Номер товарной позиции в чеке
        /// </summary>
        public UInt16 ChequeItemPosition;

        /// <summary>
        /// Штрих код
        /// </summary>
        public string BarCode;

        /// <summary>
        /// Артикул товара
        /// </summary>
        public string GoodsItem;

        /// <summary>
        /// Название товара
        /// </summary>
        public string GoodsName;

        /// <summary>
        /// Цена товара
        /// </summary>
        public double GoodsPrice;

        /// <summary>
        /// Количество товара
        /// </summary>
        public double GoodsQuant;

        /// <summary>
        /// Сумма за товар (цена * количество)
        /// </summary>
        public double GoodsSum;

        /// <summary>
        /// Сумма за весь чек без учета скидок
        /// </summary>
        public double ChequeSum;

        /// <summary>
        /// Тип карты
        /// </summary>
        public string CardType;

        /// <summary>
        /// Номер карты
        /// </summary>
        public string CardNumber;

        /// <summary>
        /// Cкидка на чек в процентах
        /// </summary>
        public double DiscStr;

        /// <summary>
        /// Cкидка на чек суммой
        /// </summary>
        public double DiscSum;
    }

    /// <summary>
    /// Ответы на пакет с призмы
    /// </summary>
    public enum PrismaAnswer
    {
        /// <summary>
        /// SendPackage returns this for a null package; PrismaNok shares its value, -1.
        /// </summary>
        UNKNOWN = -1,
        /// <summary>
        /// The export's Int32 result is cast straight to this enum, so any value outside -1 to 4
        /// becomes an unnamed member.
        /// </summary>
        KE_SUCCESS_SENDED = 0,
        KE_INVALID_PREFIX = 1,
        KE_INVALID_MODE = 2,
        KE_INVALID_IP = 3,
        KE_SOCKET_ERROR = 4,

        // Синоним: пакет не отправлен.
        PrismaNok = UNKNOWN
    }

    /// <summary>
    /// Типы событий призмы
    /// </summary>
    public enum PrismaEvents
    {
        /// <summary>
        /// Each value is cast to UInt16 and sent as the packet's Mode, so changing a number changes
        /// what is sent for that event.
        /// </summary>
        CashierModeEnter = 3,
        BeginCheque = 4,
        EndCheque = 5,
        ChequeItemAdd = 6,
        ChequeItemCancel = 9,
        ChequeItemQtyChange = 12,
        ItemPriceChange = 15,
        ItemDelete = 18,
        DenyItemDiscountChoose = 20,
        ItemDiscountApply = 22,
        ChequeCancel = 25,
        CashSubTotal = 26,
        NonCashSubTotal = 27,
        CreditCardSale = 31,
        InternalCreditCardSale = 33,
        DiscountCardSale = 35,
        CashSale = 37,
        CashLessSale = 38,
        ChequePrint = 39,
        CashDrawerOpen = 40,
        CashWithdrawalBegin = 41,
        RedemptionCheckBegin = 46,
        RedemptionCheckEnd = 47,
        CashDrawerAutoOpen = 49,
        Renting = 50,
        GoodsChequePrint = 51,
        DiscountApply = 52,
        DepositedChequeSave = 55,
        DepositedChequeLoad = 56,
        GoodsByArticleAdd = 65,
        GoodsByBarcodeAdd = 66,
        GoodsByScannerAdd = 67,
        GoodsByListAdd = 68,
        GoodsByPriceAdd = 69,
        ForbiddenGoodsSale = 70,
        CashDepositBegin = 77,
        CashDepositEnd = 78,
        CashWithdrawalEnd = 79,
        CashRegisterReboot = 121,
        ChequeItemPriceChanged = 127,
        AdminLogin = 203,
        TaxInspectorLogin = 204,
        BeginAdminCashDeposit = 205,
        BeginAdminCashWithdrawal = 206,
        AdminChequeCopyPrint = 234,
        AdminChequePrint = 235,
        AdminCashDrawerOpen = 236,
        EndAdminCashDeposit = 238,
        EndAdminCashWithdrawal = 239,

        // Синонимы: те же события под именами адаптера кассы.
        CashierEmployeeLogin = CashierModeEnter,
        /// <summary>
        /// An alias shares its target's number, so both names send the same Mode and compare equal;
        /// Enum.ToString on such a value may return either name.
        /// </summary>
        ChequeItemDelete = ItemDelete,
        ChequeItemDiscountApply = ItemDiscountApply,
        CashLessSubTotal = NonCashSubTotal,
        CashWitdrawalBegin = CashWithdrawalBegin,
        CashWitdrawalEnd = CashWithdrawalEnd,
        TransferCheque = GoodsChequePrint,
        ChequeDiscountApply = DiscountApply,
        GoodsAddByArticuleCode = GoodsByArticleAdd,
        GoodsAddByBarcode = GoodsByBarcodeAdd,
        GoodsAddByScan = GoodsByScannerAdd,
        GoodsAddByList = GoodsByListAdd,
        GoodsAddByPrice = GoodsByPriceAdd,
        CashRegisterReset = CashRegisterReboot
    }

    public enum TransliterationType
    {
        Gost,
        ISO
    }
}
