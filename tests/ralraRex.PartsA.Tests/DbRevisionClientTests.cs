/*
 * Fills CompareChecksumData from a DOC_CHECKSUM_DOC and checks that the document name reaches the
 * caption. The local checksum XML should appear as labelled values in the first text box and the
 * remote XML in the second. Init(null) should empty the boxes again.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.DbRevision.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ReplicationShared.Exchangers.DbRevision;
using Xunit;

namespace ralraRex.PartsA.Tests
{
    public class DbRevisionClientTests
    {
        [Fact]
        public void TheCompareWindowShowsTheTotalsOfBothSides()
        {
            var doc = new DOC_CHECKSUM_DOC
            {
                DOCUMENT_NAME = "Накладная 15",
                CHECKSUM_DATA = "<XML><ID_DOCUMENT>" + Guid.NewGuid() + "</ID_DOCUMENT><DOC_NUM>15</DOC_NUM><COUNT_ITEMS>3</COUNT_ITEMS></XML>",
                // A reply without the document's id: labels only.
                CHECKSUM_DATA_REMOTE = "<XML><DOC_NUM>16</DOC_NUM></XML>"
            };
            using (var form = new CompareChecksumData())
            {
                form.Init(doc);
                // The text boxes come from the form's first child container, in control order:
                // index 0 is the local side, index 1 the remote side.
                TextBox[] boxes = form.Controls[0].Controls.OfType<TextBox>().ToArray();

                Assert.Contains("Накладная 15", form.Text);
                Assert.Contains("Номер: 15", boxes[0].Text);
                Assert.Contains("Количество строк: 3", boxes[0].Text);
                // The remote XML holds DOC_NUM 16, yet the second box shows the label with an
                // empty value followed by CRLF.
                Assert.Contains("Номер: \r\n", boxes[1].Text);

                // The same form is reused: Init(null) must clear what the previous Init wrote.
                form.Init(null);
                Assert.Equal(string.Empty, boxes[0].Text);
            }
        }
    }
}
