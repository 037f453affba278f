/*
 * Drives the ChoiceCodeType dialog without showing it. Reflection sets the rbL radio button and
 * invokes the OK click handler, then the test reads CodeType.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ralraRex.ExportDlo;
using Xunit;

namespace ralraRex.PartsE.Tests
{
    public class ExportDloTests
    {
        /// <summary>
        /// The export asks which goods code to write: "Льгота" gives L (C_LS), anything else RL (C_RLS).
        /// </summary>
        [Fact]
        public void CodeTypeDialogGivesLOnlyForLgota()
        {
            Assert.Equal("L", ChooseCodeType(true));
            Assert.Equal("RL", ChooseCodeType(false));
        }

        private static string ChooseCodeType(bool lgota)
        {
            using (var dialog = new ChoiceCodeType())
            {
                // rbL and bOk_Click are non-public instance members, so these flags are needed to
                // reach them.
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                ((RadioButton)typeof(ChoiceCodeType).GetField("rbL", flags).GetValue(dialog)).Checked = lgota;
                // Calling the click handler directly runs the OK logic that sets CodeType, with
                // the dialog never shown.
                typeof(ChoiceCodeType).GetMethod("bOk_Click", flags).Invoke(dialog, new object[] { dialog, EventArgs.Empty });
                return dialog.CodeType;
            }
        }
    }
}
