/*
 * Holds the result of the import pre-check for one barcode, an error text and its type, and
 * decides whether that result blocks the barcode from import.
 */
using ralraRex.Kiz.Extensions.Parsers;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.TCD
{
    public class CHECK_IMPORT_DATA
    {
        /// <summary>
        /// Текст ошибки
        /// </summary>
        public string TEXT { get; set; }

        /// <summary>
        /// Тип ошибки
        /// </summary>
        public string ERROR_TYPE { get; set; }

        public bool IsError
        {
            get
            {
                // An empty or null TEXT is never an error; otherwise it is an error unless
                // ERROR_TYPE names one of these four lot or GTIN kinds. For example, a text with
                // ERROR_TYPE NOT_EXISTS_LOTS_FOR_STORE gives false.
                bool _is_error = string.IsNullOrEmpty(TEXT) ? false : (ERROR_TYPE != ECheckImportErrorType.DUBLICATE_GOODS_NOT_EXISTS_LOTS_FOR_STORE.ToString()
                    && ERROR_TYPE != ECheckImportErrorType.NOT_EXISTS_LOTS_FOR_STORE.ToString()
                    && ERROR_TYPE != ECheckImportErrorType.NOT_EXISTS_GTIN_SGTIN.ToString()
                    && ERROR_TYPE != ECheckImportErrorType.NOT_EXISTS_GTIN_SGTIN_FOR_STORE.ToString());

                return _is_error;
            }
        }
    }
}
