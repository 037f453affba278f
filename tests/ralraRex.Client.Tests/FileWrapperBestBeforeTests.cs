/*
 * Tests that the text-file import of FileWrapper keeps a chosen best-before column. A WinForms
 * timer, started before GetXmlData, finds the one open FrmFile on its tick. It sets the form's
 * private controls by reflection and clicks Import. The test then reads the single batch's ITEM
 * node. CheckImport is overridden so no database is reached.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ralraRex.Client.Core.TCD;
using Xunit;

namespace ralraRex.Client.Tests
{
    public class FileWrapperBestBeforeTests
    {
        /// <summary>The barcode check asks the database; here every code passes.</summary>
        class Wrapper : FileWrapper
        {
            /// <summary>
            /// Ignores the code, store id and KIZ flag and makes no database call.
            /// </summary>
            protected override CHECK_IMPORT_DATA CheckImport(string barCode, long idStore, bool isKiz)
            {
                return new CHECK_IMPORT_DATA();
            }
        }

        static T Field<T>(Form form, string name)
        {
            // A wrong field name leaves GetField returning null, and the call then throws.
            return (T)typeof(FrmFile).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Two lines of one code with the same best-before date, read from a text file with the
        /// best-before column chosen, give one item of quantity 5 that keeps the date.
        /// </summary>
        [Fact]
        public void ChosenBestBeforeColumnReachesTheItem()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllLines(file, new[] { "4601234567890;2;2026-12-31", "4601234567890;3;2026-12-31" });
            // This timer ticks on the UI thread's message loop, so it only fires while a loop is
            // running, such as the one of an open form.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Stopped first so the form is filled in just once.
                timer.Stop();
                Form form = Application.OpenForms.OfType<FrmFile>().Single();
                Field<RadioButton>(form, "radioButtonFormatTxt").Checked = true;
                Field<TextBox>(form, "textBoxFileName").Text = file;
                Field<TextBox>(form, "textBoxDelimiter").Text = ";";
                // Field numbers count columns from 1: code in 1, quantity in 2, date in 3.
                Field<NumericUpDown>(form, "numBarcodeFieldNumber").Value = 1;
                Field<CheckBox>(form, "checkBoxQuantityEnabled").Checked = true;
                Field<NumericUpDown>(form, "numQuantityFieldNumber").Value = 2;
                Field<CheckBox>(form, "checkBoxDividerEnabled").Checked = false;
                Field<CheckBox>(form, "checkBoxBestBeforeEnabled").Checked = true;
                Field<NumericUpDown>(form, "numBestBeforeFieldNumber").Value = 3;
                Field<Button>(form, "btnImport").PerformClick();
            };
            timer.Start();

            try
            {
                XmlDocument errors;
                var batches = new Wrapper().GetXmlData(out errors);

                XmlNode item = batches.Single().SelectSingleNode("XML/ITEM");
                // The two lines of one code and date are merged: 2 + 3 = 5.
                Assert.Equal("5", item.SelectSingleNode("QUANTITY").InnerText);
                // The ?. yields null when BEST_BEFORE is missing, so the assert fails rather than
                // throwing.
                Assert.Equal(ralraRex.MetaData.Core.Utils.SqlDate(new DateTime(2026, 12, 31)), item.SelectSingleNode("BEST_BEFORE")?.InnerText);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
