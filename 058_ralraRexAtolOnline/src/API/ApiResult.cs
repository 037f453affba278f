/*
 * Holds the status, timestamp, error and operation of a service reply, mapped to JSON and XML
 * property names, and writes them as child nodes of a given XML node. An unset or empty status
 * reads as the name of EStatus.none.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Newtonsoft.Json;

namespace ralraRex.AtolOnline.API
{
    public class ApiResult
    {
        private string _status;

        [XmlProperty("status")]
        [JsonProperty("status")]
        public string Status
        {
            get
            {
                if (!String.IsNullOrEmpty(_status))
                {
                    return _status;
                }

                return EStatus.none.ToString();
            }
            set { _status = value; }
        }

        [XmlProperty("status_id")]
        public int StatusId
        {
            // Reads the raw field, not Status, so an unset status reaches GetStateID without the
            // none default that ToXml applies.
            get { return EEnums.GetStateID(_status); }
        }

        [JsonProperty("timestamp")]
        [XmlProperty("timestamp")]
        public string Timestamp { get; set; }

        [JsonProperty("error")]
        [XmlProperty("error")]
        public Error Error { get; set; }

        /// <summary>
        /// Always false here. Derived results can override it.
        /// </summary>
        public virtual bool Success
        {
            get
            {
                return false;
            }
        }

        [XmlProperty("operation")]
        public EEOperation Operation { get; set; }

        public void ToXml(System.Xml.XmlNode node)
        {
            Utils.AddNode(node, "STATE", Status);
            Utils.AddNode(node, "ID_STATE", (long)EEnums.GetStateID(Status));
            Utils.AddNode(node, "TIMESTAMP", Timestamp);

            // The ERROR_* nodes appear only when an error is present.
            if (Error != null)
            {
                Error.ToXml(node);
            }
        }
    }
}
