using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
    public class LgotaRecipeServiceUtils
    {
        /// <summary>
        /// Public and mutable, and used by both SplitSeriaNumber and ConcatSeriaNumber, so changing
        /// it means strings joined earlier no longer split the same way.
        /// </summary>
        public static char Separator='\\';
        
        public static string GetLocalLgotaRecipeService(string host, int port)
        {
            return String.Format("tcp://{0}:{1}/LgotaRecipeService", host, port);
        }

        public static string GetLocalLgotaDrugstoreService(string host, int port)
        {
            return String.Format("tcp://{0}:{1}/LgotaDrugstoreService", host, port);
        }

        public static string GetLocalLgotaExchangeService(string host, int port)
        {
            return String.Format("tcp://{0}:{1}/LgotaExchangeService", host, port);
        }

        public static string GetLocalLgotaContractService(string host, int port)
        {
            return String.Format("tcp://{0}:{1}/LgotaContractService", host, port);
        }

        public static string[] SplitSeriaNumber(String seriaNumber)
        {
            if (String.IsNullOrEmpty(seriaNumber)) throw new ArgumentNullException("Пустая серия\\номер рецепта");

            // The count of 2 splits only at the first separator, so "AB\12\3" gives "AB" and
            // "12\3". Text with no separator yields one part and is rejected below.
            string[] parts = seriaNumber.Split(new[] {Separator}, 2);

            if (parts.Length != 2) throw new ArgumentException("Неправильная серия\\номер рецепта");

            return parts;
        }

        public static string ConcatSeriaNumber(String seria, String number)
        {
            // Trimming comes before the empty checks, so a whitespace-only part is rejected as
            // empty. For example, " AB " and " 123" join to "AB\123".
            seria = seria == null ? null : seria.Trim();
            number = number == null ? null : number.Trim();

            if (String.IsNullOrEmpty(seria)) throw new ArgumentNullException("Пустая серия рецепта");
            if (String.IsNullOrEmpty(number)) throw new ArgumentNullException("Пустой номер рецепта");

            return seria + Separator + number;
        }

    }

    /// <summary>
    /// Serializable, with each property tagged by DataProperty with its column name.
    /// </summary>
    [Serializable]
    public class LgotaOrderInfo
    {
        private string _status;
        private Guid _idOrderGlobal;
        private Guid _idOrderItemGlobal;
        private Guid _idLotGlobal;
        private decimal _quantity;
        private long _timestamp;

        [DataProperty("status")]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [DataProperty("id_order_global")]
        public Guid IdOrderGlobal
        {
            get { return _idOrderGlobal; }
            set { _idOrderGlobal = value; }
        }

        [DataProperty("id_order_item_global")]
        public Guid IdOrderItemGlobal
        {
            get { return _idOrderItemGlobal; }
            set { _idOrderItemGlobal = value; }
        }

        [DataProperty("id_lot_global")]
        public Guid IdLotGlobal
        {
            get { return _idLotGlobal; }
            set { _idLotGlobal = value; }
        }

        [DataProperty("quantity")]
        public decimal Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        [DataProperty("timestamp")]
        public long Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }
    }
}
