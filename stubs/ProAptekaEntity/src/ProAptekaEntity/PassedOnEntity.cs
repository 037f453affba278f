// Part of the stand-in for ProAptekaEntity (the data classes of the ProApteka partner API): the content of
// the data classes that the callers only pass on whole into the integration message. What the partner
// sends in the JSON body is kept as received and goes on unchanged, element for element, into the XML of
// the message (as the contract service's data classes of 084 keep their content).
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ProAptekaEntity
{
    public abstract class PassedOnEntity
    {
        /// <summary>
        /// The fields of the JSON body, by name.
        /// </summary>
        [XmlIgnore]
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; }

        /// <summary>
        /// The same fields as XML elements: a nested object gives nested elements, an array one element
        /// per item.
        /// </summary>
        [XmlAnyElement]
        [JsonIgnore]
        public XmlElement[] Content
        {
            get
            {
                if (Fields == null || Fields.Count == 0)
                    return null;
                var json = new JObject(Fields.Select(f => new JProperty(f.Key, f.Value))).ToString();
                return JsonConvert.DeserializeXmlNode(json, "Content").DocumentElement.ChildNodes.OfType<XmlElement>().ToArray();
            }
            set
            {
                var document = new XmlDocument();
                var root = document.AppendChild(document.CreateElement("Content"));
                foreach (var element in value ?? new XmlElement[0])
                    root.AppendChild(document.ImportNode(element, true));
                var content = JToken.Parse(JsonConvert.SerializeXmlNode(root, Newtonsoft.Json.Formatting.None, true)) as JObject;
                Fields = content == null ? null : content.Properties().ToDictionary(p => p.Name, p => p.Value);
            }
        }
    }
}
