/*
 * Checks the contract service reply type. An AgreementResult in the tempuri namespace must
 * deserialize with its TS and agreement fields. SerializeAsStoredProcParameter must then write
 * every field into the XML passed to a stored procedure, including one set locally.
 */
using System.IO;
using System.Xml.Serialization;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using ralraRex.MetaData;
using Xunit;

namespace ralraRex.DownloadManager.Tests
{
    public class ServiceMessageTests
    {
        [Fact]
        public void AgreementsAreStoredWithEverythingTheServiceSent()
        {
            const string received =
                "<AgreementResult xmlns=\"http://tempuri.org/\"><Agreements><Agreement>" +
                "<Id>a1</Id><Number>15/2</Number><ContractorMcod>M1</ContractorMcod><DateStart>2020-01-01</DateStart>" +
                "</Agreement></Agreements><TS>42</TS></AgreementResult>";

            // The default namespace given to XmlSerializer must match the reply's xmlns, otherwise
            // the elements would not bind to the properties.
            var response = (AgreementResult) new XmlSerializer(typeof(AgreementResult), "http://tempuri.org/").Deserialize(new StringReader(received));
            Assert.Equal(42, response.TS);
            Assert.Equal("15/2", response.Agreements[0].Number);

            // IdContractor is absent from the received XML; it is filled here and must still
            // appear in the stored form, next to DateStart as received.
            response.Agreements[0].IdContractor = "c1";
            string stored = response.SerializeAsStoredProcParameter();
            Assert.Contains("<IdContractor>c1</IdContractor>", stored);
            Assert.Contains("<DateStart>2020-01-01</DateStart>", stored);
        }
    }
}
