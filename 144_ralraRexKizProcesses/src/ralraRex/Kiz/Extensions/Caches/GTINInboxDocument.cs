using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Extensions.Caches
{
    /// <summary>
    /// Входящий документ ГИС "Маркировка" любой схемы, как его отдает загрузка документа: корень
    /// documents с элементом документа. Для кеша входящих документов из него берутся номер схемы
    /// (action_id), участники, реквизиты и коды (sgtin, sscc с ценой и НДС своей позиции).
    /// </summary>
    [XmlRoot("documents")]
    public class GTINInboxDocument : IKizDocEx
    {
        private KizDocEx _cached;

        [XmlIgnore]
        public Guid document_id { get; set; }

        [XmlAnyElement]
        public XmlElement[] Elements { get; set; }

        /// <summary>Документ из кеша входящих документов.</summary>
        public void OfKizDocEx(KizDocEx document)
        {
            _cached = document;
            document_id = document.Id;
        }

        public KizDocEx ToKizDocEx()
        {
            if (_cached != null)
                return _cached;

            var result = new KizDocEx { Id = document_id };
            var root = Elements == null || Elements.Length == 0 ? null : XElement.Parse(Elements[0].OuterXml);
            if (root == null)
                return result;

            result.ActionId = Int((string)root.Attribute("action_id") ?? Text(root, "action_id"));
            // Отправитель: в уведомлениях - shipper_id, в документах участника - subject_id.
            result.SubjectId = Text(root, "shipper_id") ?? Text(root, "subject_id");
            result.ReceiverId = Text(root, "receiver_id") ?? Text(root, "counterparty_id");
            result.DocNum = Text(root, "doc_num");
            result.DocDate = Text(root, "doc_date");
            DateTime date;
            if (DateTime.TryParse(Text(root, "operation_date"), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                result.OperationDate = date;
            result.TurnoverType = Int(Text(root, "turnover_type"));
            result.Source = Int(Text(root, "source"));
            result.ContractType = Int(Text(root, "contract_type"));
            result.ContractNum = Text(root, "contract_num");
            result.Comment = Text(root, "reason") ?? Text(root, "operation_comment");

            foreach (var code in root.Descendants().Where(x => (x.Name == "sgtin" || x.Name == "sscc") && !x.HasElements))
            {
                result.Items.Add(new KizItemEx
                {
                    Sgtin = code.Name == "sgtin" ? code.Value.Trim() : null,
                    Sscc = code.Name == "sscc" ? code.Value.Trim() : null,
                    Cost = Decimal(code.Parent, "cost") ?? Decimal(code.Parent.Parent, "cost") ?? 0,
                    Vat = Decimal(code.Parent, "vat_value") ?? Decimal(code.Parent.Parent, "vat_value") ?? 0
                });
            }

            return result;
        }

        private static string Text(XElement parent, string name)
        {
            var element = parent == null ? null : parent.Element(name);
            return element == null ? null : element.Value.Trim();
        }

        private static int Int(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        private static decimal? Decimal(XElement parent, string name)
        {
            decimal result;
            return decimal.TryParse(Text(parent, name), NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : (decimal?)null;
        }
    }
}
