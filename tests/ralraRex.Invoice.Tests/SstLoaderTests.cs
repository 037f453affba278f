/*
 * Each test writes a sample SST file and a starting template through SstLoader.SaveStructure,
 * opens the setup form named by a loader key on that template, picks sample fields in its
 * FieldSelectControls and presses OK. The template must exist before InitializeForm, and OK must
 * have saved it before anything reads it back. The Saratov test then reads the sample through the
 * reader factory with the saved template; the Gardelia test reloads the structure and checks its
 * maps.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Dictionary.Client;
using ralraRex.Invoice.Client;
using ralraRex.Invoice.Client.XmlLoader.Saratov;
using ralraRex.Invoice.Import.DigitalInvoicesImport;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader;
using Xunit;

namespace ralraRex.Invoice.Tests
{
    /// <summary>
    /// Part 136: SST/TXT invoices read by a template that the contractor card's setup form
    /// (InvoiceLoaderSettingsEditor) makes.
    /// </summary>
    public class SstLoaderTests
    {
        // A sample file and a template for it: field names on the line before the header's data
        // line and on the given line of the rows' section.
        private static string Template(string[] lines, int headerData, int detailComment, out string sample)
        {
            // Each call gets its own folder under the temp path, named by a new Guid, so runs
            // never share a sample or template.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            sample = Path.Combine(dir, "sample.sst");
            // The sample is written in code page 1251, which holds the Cyrillic names in the
            // sample lines.
            File.WriteAllLines(sample, lines, Encoding.GetEncoding(1251));
            string template = Path.Combine(dir, "template.xml");
            var structure = new SstStructure { SampleFile = sample };
            structure.Header.DataRef = headerData;
            structure.Header.CommentRef = headerData - 1;
            structure.Detail.DataRef = detailComment + 1;
            structure.Detail.CommentRef = detailComment;
            new SstLoader().SaveStructure(structure, template);
            return template;
        }

        /// <summary>
        /// Search covers the whole control tree, and Single throws unless exactly one control has
        /// that name, so a renamed control fails the test here.
        /// </summary>
        private static void Select(Control form, string control, string field)
        {
            ((ralraRex.CommonEx.Controls.FieldSelectControl)form.Controls.Find(control, true).Single()).DataField = field;
        }

        // The Saratov setup form maps the fields of a sample file, the state contract among the
        // line fields; the Saratov reader then reads a file of that layout with the saved template.
        [Fact]
        public void SaratovTemplateMadeInTheSetupFormReadsTheFile()
        {
            string sample;
            string template = Template(new[] { "[Header]", "-NDOC;DATEDOC;SUM", "N-15;2024-03-05;110.00", "[Body]",
                "-CODE;NAME;QTY;PRICE;NDS;GK", "A1;Аспирин;2;55.00;10;GK-7", "-конец" }, 1, 0, out sample);

            // The loader key picks which setup form comes back.
            IXmlMapperForm mapper = InvoiceLoaderSettingsEditor.GetForm("SaratovSst");
            using (var form = (Form)mapper)
            {
                // Loads the template written above, so the form offers the sample's field names.
                mapper.InitializeForm(template);
                Select(form, "fscDOC_NUMBER", "NDOC");
                Select(form, "fscDOC_DATE", "DATEDOC");
                Select(form, "fscDOC_SUM", "SUM");
                Select(form, "fscGOODS_CODE", "CODE");
                Select(form, "fscGOODS_NAME", "NAME");
                Select(form, "fscQUANTITY", "QTY");
                Select(form, "fscSUPPLIER_PRICE", "PRICE");
                Select(form, "fscSUPPLIER_VAT", "NDS");
                Select(form, "fscItemGoscontract", "GK");
                // The form is shown first because PerformClick does nothing on a button that
                // cannot be selected.
                form.Show();
                ((Button)form.Controls.Find("buttonOk", true).Single()).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                // OK keeps the same template path, so the reader below uses what the form saved.
                Assert.Equal(template, mapper.TemplateFile);
            }

            // The sample holds one document, so Single expects exactly one invoice.
            IDigitalInvoice invoice = DigitalInvoiceReadersFactory.GetDigitalInvoiceReader("SaratovSst", template)
                .Read(sample, new ParentContextData(0, 0)).Single();

            Assert.Equal("N-15", invoice.DocumentNumber);
            Assert.Equal(new DateTime(2024, 3, 5), invoice.Date);
            // The header's SUM of 110.00 lands in SumVat.
            Assert.Equal(110m, ((GenericDigitalInvoice)invoice).SumVat);
            var line = Assert.IsType<SaratovInvoiceItem>(invoice.Items.Single());
            Assert.Equal("A1", line.GoodsCode);
            Assert.Equal(2m, line.Quantity);
            Assert.Equal(55m, line.SupplierPrice);
            // The net price is derived from PRICE and NDS: 55.00 / 1.10 = 50.
            Assert.Equal(50m, line.SupplierPriceWithoutVat);
            Assert.Equal("GK-7", line.GoscontractCode);
        }

        // The Gardelia setup form offers the sample's fields and keeps the chosen ones in the
        // template's header and line maps.
        [Fact]
        public void GardeliaSetupFormKeepsTheChosenFieldsInTheTemplate()
        {
            string sample;
            string template = Template(new[] { "NDOC;DATEDOC", "G-3;2024-03-05", "CODE;NAME", "B2;Бинт" }, 1, 2, out sample);

            IXmlMapperForm mapper = InvoiceLoaderSettingsEditor.GetForm("GARDELIA_LOADER");
            using (var form = (Form)mapper)
            {
                mapper.InitializeForm(template);
                Select(form, "fscDocNumber", "NDOC");
                Select(form, "fscGoodsName", "NAME");
                form.Show();
                ((Button)form.Controls.Find("buttonOk", true).Single()).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            SstStructure saved = new SstLoader().LoadStructure(template);
            Assert.Equal("NDOC", saved.Header.MapList["DOC_NUMBER"]);
            // A header field left unchosen still has its map entry, holding an empty name.
            Assert.Equal("", saved.Header.MapList["DOC_DATE"]);
            Assert.Equal("NAME", saved.Detail.MapList["GOODS_NAME"]);
            // The rows' field-name line is 2, so their data line is 2 + 1 = 3.
            Assert.Equal(3, saved.Detail.DataRef);
        }
    }
}
