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
        [Fact]
        public void ScannedCodeIsAddedToTheLineOnlyWhenTheWindowClosesWithOk()
        {
            var items = new List<KizItem> { new KizItem { GTIN_SGTIN = "04601234567890ABCDEFGHIJKLM" } };
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Form form = Application.OpenForms.Cast<Form>().Last();
                MethodInfo scan = form.GetType().GetMethod("KizProccessing", BindingFlags.Instance | BindingFlags.NonPublic);
                // Typed in the Russian layout: "ЩЩЩ" is "OOO" on the same keys.
                scan.Invoke(form, new object[] { "0104601234567890" + "21ЩЩЩ4567890123", null });
                Assert.Single(items);
                form.DialogResult = DialogResult.OK;
                form.Close();
            };
            timer.Start();

            Assert.True(GTINUtilsEx.LoadKiz(Kz.UI, items));
            Assert.Equal(new[] { "04601234567890ABCDEFGHIJKLM", "04601234567890OOO4567890123" }, items.Select(x => x.GTIN_SGTIN));
        }
    }
}
