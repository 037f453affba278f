using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using Xunit;

namespace ralraRex.Kiz.Presentations.Tests
{
    public class GTINFormTests
    {
        private const string Gs = "\u001d";

        /// <summary>
        /// The scan window's "block repeated scan" (SYS_OPTION BLOCK_REPEATED_KIZ, read by Kz.Config
        /// for GtinForm) and the other marking options are stored as "Да"/"Нет".
        /// </summary>
        [Fact]
        public void YesNoOptionsReadDaAsTrue()
        {
            Assert.True(GTINUtils.As<bool>("Да"));
            Assert.False(GTINUtils.As<bool>("Нет"));
        }

        /// <summary>
        /// The line's code window reads each form a scanner gives (group separators with the check
        /// key and code, the bracketed form, keyboard input in the Russian layout without
        /// separators) into GTIN, serial and expiry; the codes reach the line only on OK.
        /// </summary>
        [Fact]
        public void ScannedCodesOfEachFormAreAddedToTheLineOnlyWhenTheWindowClosesWithOk()
        {
            var items = new List<KizItem> { new KizItem { GTIN_SGTIN = "04601234567890ABCDEFGHIJKLM" } };
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Form form = Application.OpenForms.Cast<Form>().Last();
                MethodInfo scan = form.GetType().GetMethod("KizProccessing", BindingFlags.Instance | BindingFlags.NonPublic);
                scan.Invoke(form, new object[] { "01" + "04607028390018" + "21" + "5KPSXNB8HPVTK" + Gs + "17250131" + Gs + "91EE06" + Gs + "92dGVzdA==", null });
                scan.Invoke(form, new object[] { "(01)04607028390025(21)ABC123(17)260630", null });
                // Typed in the Russian layout: "ЩЩЩ" is "OOO" on the same keys.
                scan.Invoke(form, new object[] { "0104601234567890" + "21ЩЩЩ4567890123", null });
                Assert.Single(items);
                form.DialogResult = DialogResult.OK;
                form.Close();
            };
            timer.Start();

            Assert.True(GTINUtilsEx.LoadKiz(Kz.UI, items));
            Assert.Equal(new[] { "04601234567890ABCDEFGHIJKLM", "046070283900185KPSXNB8HPVTK", "04607028390025ABC123", "04601234567890OOO4567890123" },
                items.Select(x => x.GTIN_SGTIN));
            Assert.Equal("04607028390018", items[1].GTIN);
            Assert.Equal("5KPSXNB8HPVTK", items[1].SGTIN);
            Assert.Equal("250131", items[1].EXPIRATION_DATE);
            Assert.Equal("260630", items[2].EXPIRATION_DATE);
        }
    }
}
