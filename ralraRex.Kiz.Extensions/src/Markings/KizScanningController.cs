/*
 * Decides for a document whether KIZ scanning applies and whether the supplier is trusted, from
 * per-store flags read from the database. The two setters store a store id both in the caller's
 * field and in the controller. The properties then ask Flags for each id, and Flags answers from a
 * static cache shared by every instance, querying once per store on a miss. Scanning is on if
 * either store has it on, but the trusted flag comes from the first store only.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using ralraRex.Kiz.Extensions.Bases;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Признаки сканирования КИЗ документа по его складам: сканирование включено, если оно включено
    /// хотя бы для одного склада документа (STORE.KIZ_SCANNING); поставщик склада - доверенный
    /// (CONTRACTOR.TRUSTED_SUPPLIER).
    /// </summary>
    public class KizScanningController
    {
        /// <summary>
        /// Keyed by store id; Item1 is KIZ_SCANNING and Item2 is TRUSTED_SUPPLIER. Nothing here
        /// removes entries, so later database changes for a cached store are not seen.
        /// </summary>
        static readonly ConcurrentDictionary<long, Tuple<bool, bool>> StoreFlags = new ConcurrentDictionary<long, Tuple<bool, bool>>();

        long _storeId1;
        long _storeId2;

        /// <summary>Для документа требуется сканирование КИЗ.</summary>
        public bool KizScanning
        {
            get { return Flags(_storeId1).Item1 || Flags(_storeId2).Item1; }
        }

        /// <summary>Поставщик склада документа - доверенный.</summary>
        public bool TrustedSupplier
        {
            get { return Flags(_storeId1).Item2; }
        }

        /// <summary>Задать основной склад документа.</summary>
        public void SetStoreId1(long value, ref long field)
        {
            // Writing through ref keeps the caller's own field and the controller's id in step in
            // one call.
            field = value;
            _storeId1 = value;
        }

        /// <summary>Задать второй склад документа (склад-получатель).</summary>
        public void SetStoreId2(long value, ref long field)
        {
            field = value;
            _storeId2 = value;
        }

        static Tuple<bool, bool> Flags(long storeId)
        {
            // Ids of zero or below give false, false with no query, so an unset second store never
            // turns scanning on.
            if (storeId <= 0)
                return Tuple.Create(false, false);

            Tuple<bool, bool> flags;
            if (StoreFlags.TryGetValue(storeId, out flags))
                return flags;

            // Ошибка чтения не запоминается: при следующем обращении признаки читаются снова.
            if (TryLoad(storeId, out flags))
                StoreFlags[storeId] = flags;
            return flags;
        }

        static bool TryLoad(long storeId, out Tuple<bool, bool> flags)
        {
            try
            {
                var row = Kz.DB.Query(
                        "SELECT S.KIZ_SCANNING, C.TRUSTED_SUPPLIER FROM STORE S(NOLOCK) " +
                        "LEFT JOIN CONTRACTOR C(NOLOCK) ON C.ID_CONTRACTOR_GLOBAL = S.ID_CONTRACTOR_GLOBAL " +
                        "WHERE S.ID_STORE = @ID_STORE")
                    .Param("@ID_STORE", storeId, SqlDbType.BigInt)
                    .Execute()
                    .Select(x => x.Entity as System.Collections.Generic.Dictionary<string, object>)
                    .FirstOrDefault(x => x != null);
                // A store with no row is cached as false, false, just like a store with both flags
                // off.
                flags = row == null
                    ? Tuple.Create(false, false)
                    : Tuple.Create(GTINUtils.As<bool>(row["KIZ_SCANNING"]), GTINUtils.As<bool>(row["TRUSTED_SUPPLIER"]));
                return true;
            }
            catch (Exception exception)
            {
                // The error is logged and false is returned, so Flags returns false, false for now
                // but does not cache it.
                GTINUtils.Error(Kz.Log, exception);
                flags = Tuple.Create(false, false);
                return false;
            }
        }
    }
}
