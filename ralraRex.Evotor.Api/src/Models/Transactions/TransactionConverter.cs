/*
 * Turns each JSON transaction object into Payment, RegisterPosition or FPrintZReport according to
 * its "type" field, or into a plain Transaction for any other value. It then fills the chosen
 * object from the same JSON through the calling serializer; only reading is supported.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ralraRex.Evotor.Api.Models.Transactions
{
    /// <summary>
    /// Разбирает транзакцию документа в класс по её полю type; прочие виды остаются Transaction.
    /// </summary>
    public class TransactionConverter : JsonConverter
    {
        /// <summary>
        /// Returning false makes Json.NET write transactions with its default serialization, so
        /// WriteJson is not reached through the serializer.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Transaction);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            // Loading the whole object first lets "type" be read wherever it appears before the
            // target class is chosen.
            JObject item = JObject.Load(reader);
            Transaction transaction;
            // A missing "type" converts to null and falls to the default case.
            switch ((string)item["type"])
            {
                case "PAYMENT":
                    transaction = new Payment();
                    break;
                case "REGISTER_POSITION":
                    transaction = new RegisterPosition();
                    break;
                case "FPRINT_Z_REPORT":
                    transaction = new FPrintZReport();
                    break;
                default:
                    transaction = new Transaction();
                    break;
            }
            // Populating the instance already created, rather than deserializing by type, keeps
            // this converter from being called again for the same object.
            serializer.Populate(item.CreateReader(), transaction);
            return transaction;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
