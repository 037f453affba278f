/*
 * Error block of a service reply, mapped to JSON and XML names. ToXml writes it as four flat
 * ERROR_* nodes into the node it is given; ApiResult.ToXml calls it so these sit beside the
 * reply's status nodes.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using Newtonsoft.Json;

namespace ralraRex.AtolOnline.API
{
    public class Error
    {
        [JsonProperty("error_id")]
        [XmlProperty("error_id")]
        public string ErrorId { get; set; }

        [XmlProperty("code")]
        [JsonProperty("code")]
        public int Code { get; set; }

        [XmlProperty("text")]
        [JsonProperty("text")]
        public string Text { get; set; }

        [XmlProperty("type")]
        [JsonProperty("type")]
        public string Type { get; set; }

        public void ToXml(System.Xml.XmlNode node)
        {
            Utils.AddNode(node, "ERROR_ID", ErrorId);
            // The code is cast to long, as ApiResult does with its state id.
            Utils.AddNode(node, "ERROR_CODE", (long)Code);
            Utils.AddNode(node, "ERROR_TEXT", Text);
            Utils.AddNode(node, "ERROR_TYPE", Type);
        }
    }
}
