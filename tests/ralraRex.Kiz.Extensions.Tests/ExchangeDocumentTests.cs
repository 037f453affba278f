using System.Collections.Generic;
using System.Xml.Linq;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Structures;
using Xunit;

namespace ralraRex.Kiz.Extensions.Tests
{
    public class ExchangeDocumentTests
    {
        static withdrawal_header Withdrawal()
        {
            var document = new withdrawal
            {
                subject_id = "00000000104494",
                doc_num = "ВЫВ-15",
                doc_date = "01.02.2024",
                operation_date = "2024-02-01T10:00:00+03:00",
                withdrawal_type = 12
            };
            document.order_details.sgtin = new List<string> { "046070283900185KPSXNB8HPVTK", "04607028390018ABC" };

            var header = new withdrawal_header();
            header.withdrawals.Add(document);
            return header;
        }

        [Fact]
        public void Document_HasTheStateSystemLayout()
        {
            var xml = Kz.Xml<KizXml>.AsString(Withdrawal());

            Assert.StartsWith("<?xml", xml);
            var root = XElement.Parse(xml);
            Assert.Equal("documents", root.Name.LocalName);
            Assert.Null(root.Attribute(XNamespace.Xmlns + "xsi"));

            var withdrawal = root.Element("withdrawal");
            Assert.Equal("ВЫВ-15", (string)withdrawal.Element("doc_num"));
            Assert.Equal("12", (string)withdrawal.Element("withdrawal_type"));
            Assert.Equal(new[] { "046070283900185KPSXNB8HPVTK", "04607028390018ABC" },
                new List<XElement>(withdrawal.Element("order_details").Elements("sgtin")).ConvertAll(x => x.Value));

            var order = new move_order_header();
            order.move_orders.Add(new move_order { order_details = { new move_order_union { sgtin = "04607028390018ABC", n_cost = 10.5m } } });
            var union = XElement.Parse(Kz.Xml<KizXml>.AsString(order)).Element("move_order").Element("order_details").Element("union");
            Assert.Equal("10.5", (string)union.Element("cost"));
        }

        [Fact]
        public void Ticket_IsReadFromTheStateSystemReply()
        {
            var ticket = Kz.Xml.Read<ticket>("<?xml version=\"1.0\" encoding=\"UTF-8\"?><documents version=\"1.35\"><result action_id=\"200\">"
                + "<operation>415</operation><operation_id>op-1</operation_id><operation_result>Rejected</operation_result>"
                + "<errors><error_code>4</error_code><error_desc>Код не найден</error_desc><object_id>04607028390018ABC</object_id></errors>"
                + "</result></documents>");

            Assert.Equal("op-1", ticket.results[0].operation_id);
            Assert.Equal(operation_result_type_enum.Rejected, ticket.results[0].operation_result);
            Assert.Equal("04607028390018ABC", ticket.results[0].errors[0].object_id);
        }

        [Fact]
        public void Document_ReadsBackFromXmlBytes()
        {
            var bytes = Kz.Xml<KizXml>.AsBytes(Withdrawal());

            var read = Kz.Xml<ClearXml>.As<withdrawal_header>(bytes);

            Assert.Equal("00000000104494", read.withdrawals[0].subject_id);
            Assert.Equal(2, read.withdrawals[0].order_details.sgtin.Count);
        }

        [Fact]
        public void OptionalValue_IsWrittenOnlyWhenSpecified()
        {
            var document = new return_to_circulation { subject_id = "1", reason_return = 3 };

            Assert.DoesNotContain("reason_return", Kz.Xml<ClearXml>.AsString(document));

            document.reason_returnSpecified = true;
            Assert.Contains("<reason_return>3</reason_return>", Kz.Xml<ClearXml>.AsString(document));
        }

        [Fact]
        public void Request_JsonHasMemberNamesAndNoEmptyValues()
        {
            var request = new mark_sgtin_request { filter = new mark_sgtin_filter { sgtin = "04607028390018ABC" }, count = 10 };

            var json = GTINUtils.Write(Kz.Json, request);

            Assert.Equal("{\"filter\":{\"sgtin\":\"04607028390018ABC\"},\"count\":10}", json);
            Assert.Equal("04607028390018ABC", GTINUtils.Read<mark_sgtin_request>(Kz.Json, json).filter.sgtin);
        }
    }
}
