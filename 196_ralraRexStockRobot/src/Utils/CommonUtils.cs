/*
 * Internal helpers for the stock robot code: a result-set check, conversion of message records
 * into lots, a reflection-based property copy and a few barcode and marking-code tests. One
 * scanning cache is built in the static constructor and shared by every call to GetGtinSgtin.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.Kiz.Extensions.Caches;
using ralraRex.StockRobot.Common.Data.Business;
using ralraRex.StockRobot.Common.Interfaces;
using ralraRex.StockRobot.Newico.Messages;
using ralraRex.StockRobot.Rowa.Messages;
using System.Reflection;

namespace ralraRex.StockRobot.Utils
{
    internal static class CommonUtils
    {
        private static readonly ScanningCache _scanningCache;

        static CommonUtils()
        {
            _scanningCache = new ScanningCache();
        }
        internal static bool ValidateDataSet(DataSet ds)
        {
            // True only for a non-null set whose first table has at least one row; later tables
            // are not looked at.
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Convert to IList<ILot> from IList<AMessageRecord>.
        /// </summary>
        internal static IList<ILot> ConvertRecordsToLots(IList<AMessageRecord> records)
        {
            // Each record becomes a new Lot in the same order; BatchNumber fills DocumentCode and
            // ExternalIdCode fills InternalBarcode, and other lot fields keep their defaults.
            IList<ILot> lots = new List<ILot>();
            foreach (var record in records)
            {
                var lot = new Lot();
                lot.BarCode = record.BarCode;
                lot.DocumentCode = record.BatchNumber;
                lot.Quantity = record.Quantity;
                lot.InternalBarcode = record.ExternalIdCode;

                lots.Add(lot);
            }

            return lots;
        }

        internal static T Copy<T>(this T obj)
            where T :class ,new()
        {
            // Shallow copy: each public property value of obj is set on a new T, so
            // reference-typed values are shared rather than cloned; obj must not be null, since
            // GetType is called on it.
            Type type = obj.GetType();
            T result = new T();

            PropertyInfo[] properties = type.GetProperties();
            foreach (var property in properties)
            {
                type.GetProperty(property.Name).SetValue(result, property.GetValue(obj, null), null);
            }

            return result;
        }

        /// <summary>
        /// Получить код маркировки GTIN + Серия - без кода контроля и без 01 или 21 - ранее вызывается getGTIN
        /// </summary>
        internal static string GetGtinSgtin(string dataMatrix)
        {
            try
            {
                // Any exception, whether from invalid Base64 or from the cache lookup, is
                // swallowed and the method returns null.
                var buffer = Convert.FromBase64String(dataMatrix);
                var gtinSgtin = _scanningCache.ResolveKey(null, buffer);
                return gtinSgtin;
            }
            catch
            {
                //do nothing
            }

            return null;
        }

        /// <summary>
        /// Корректировка ШК.
        /// </summary>
        /// <param name="barcode">Штрихкод.</param>
        internal static string CorrectBarcode(string barcode)
        {
            var corrected = barcode;
            // Keeps only the last 13 characters, so a 15-character "AB1234567890123" becomes
            // "1234567890123"; 13 or fewer pass unchanged.
            if (corrected.Length > 13)
                return barcode.Substring(barcode.Length - 13);
            return corrected;
        }

        /// <summary>
        /// Проверка: КИЗ или ШК.
        /// </summary>
        /// <param name="pisCode">КИЗ или ШК.</param>
        internal static bool PISCodeIsKiz(string pisCode)
        {
            // A length of 27 or more counts as a marking code, so a 13-character barcode gives
            // false.
            return pisCode.Length >= 27;
        }

        internal static bool ExistsKiz(ZMessage message, string kiz)
        {
            // Checks only that both values are non-blank; they are not compared with each other.
            return !string.IsNullOrWhiteSpace(message.Datamatrix) && !string.IsNullOrWhiteSpace(kiz);
        }
    }
}
