/*
 * Exercises the WinForms editors: MultiFilterString choosing a filter kind from the typed text,
 * the numeric key filter of ralraRexTextEdit, handle creation of ralraRexButtonEdit on a shown
 * form, the required-field blink of CommonControlBehavior while its form closes, and the clamping
 * of a SplitContainer's splitter distance. Several tests show real forms and pump messages with
 * Application.DoEvents, so they run on a thread that can own windows.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ralraRex.Controls.Extension;
using ralraRex.Controls.NewControls;
using ralraRex.Controls.NewControls.MFS;
using ralraRex.MetaData.Core.MFS;
using Xunit;

namespace ralraRex.Controls.Tests
{
    public class EditorTests
    {
        [Fact]
        public void TheFilterStringPicksTheFirstKindWhoseValidatorAcceptsTheValue()
        {
            // The kinds are tried in list order, so Name, last in the list, takes what no earlier
            // kind accepts, as "1.2.3" shows.
            BindingList<MFSItem> kinds = new BindingList<MFSItem>
            {
                MFSItemsFactory.MFSItemCode, MFSItemsFactory.MFSItemInnerBarcode, MFSItemsFactory.MFSItemOuterBarcode,
                MFSItemsFactory.MFSItemPrice, MFSItemsFactory.MFSItemName
            };
            using (MultiFilterString filter = new MultiFilterString(kinds))
            {
                // Setting the text alone selects the kind again; no other call is made.
                filter.ValueTextBox.Text = "*15";
                Assert.Same(MFSItemsFactory.MFSItemCode, filter.SelectedMFSValue.Type);
                filter.ValueTextBox.Text = "2000000000017";
                Assert.Same(MFSItemsFactory.MFSItemInnerBarcode, filter.SelectedMFSValue.Type);
                filter.ValueTextBox.Text = "4600000000017";
                Assert.Same(MFSItemsFactory.MFSItemOuterBarcode, filter.SelectedMFSValue.Type);
                filter.ValueTextBox.Text = "12,50";
                Assert.Same(MFSItemsFactory.MFSItemPrice, filter.SelectedMFSValue.Type);
                filter.ValueTextBox.Text = "1.2.3";
                Assert.Same(MFSItemsFactory.MFSItemName, filter.SelectedMFSValue.Type);
            }
        }

        /// <summary>
        /// Reaches the protected OnKeyPress so that a test can feed one key and read back whether
        /// the editor marked it Handled, that is, refused it.
        /// </summary>
        private class KeyedTextEdit : ralraRexTextEdit
        {
            public bool Refuses(char key)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(key);
                OnKeyPress(e);
                return e.Handled;
            }
        }

        [Fact]
        public void ANumericTextEditTakesDigitsAndOneDecimalSeparatorOnly()
        {
            // The separator comes from the current culture, so the test holds under any culture.
            char separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            using (KeyedTextEdit edit = new KeyedTextEdit { NumericOnly = true })
            {
                Assert.False(edit.Refuses('7'));
                Assert.True(edit.Refuses('a'));
                Assert.False(edit.Refuses(separator));
                // Once the text already holds a separator, a second one is refused.
                edit.Text = "1" + separator + "5";
                Assert.True(edit.Refuses(separator));
            }
        }

        [Fact]
        public void AFormHoldingAButtonEditOpensWithoutAMissingWindowsCall()
        {
            // Mono hands an exception thrown while a handle is created to Application.ThreadException.
            Exception raised = null;
            // Keeps the exception reported through ThreadException so that it can be checked after
            // the form is gone.
            ThreadExceptionEventHandler handler = (s, e) => raised = e.Exception;
            Application.ThreadException += handler;
            try
            {
                using (Form form = new Form())
                {
                    ralraRexButtonEdit edit = new ralraRexButtonEdit();
                    form.Controls.Add(edit);
                    form.Show();
                    // A created handle after Show shows that handle creation ran to its end.
                    Assert.True(edit.IsHandleCreated);
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }
            // Checked only after the handler is removed, so a failure here does not leave the
            // event subscribed.
            Assert.Null(raised);
        }

        [Fact]
        public void ARequiredFrameStopsBlinkingWhenItsFormClosesDuringTheLastPause()
        {
            Exception raised = null;
            Form form = new Form();
            ralraRexTextEdit edit = new ralraRexTextEdit { ValueRequired = true };
            form.Controls.Add(edit);
            form.Show();
            Graphics graphics = form.CreateGraphics();
            // BlinkRequired is non-public and is called by reflection on the editor's Behavior,
            // drawing with the form's Graphics.
            MethodInfo blink = typeof(CommonControlBehavior).GetMethod("BlinkRequired", BindingFlags.NonPublic | BindingFlags.Instance);
            // Blinks on its own thread so that the UI thread can keep pumping messages; the
            // invoked method's exception arrives wrapped in TargetInvocationException and is
            // unwrapped into raised.
            Thread thread = new Thread(() =>
            {
                try { blink.Invoke(edit.Behavior, new object[] { graphics }); }
                catch (TargetInvocationException e) { raised = e.InnerException; }
            });
            thread.Start();
            // Five blinks of 2 x 500 ms: at 4.8 s the thread sleeps before its last redraw.
            Stopwatch watch = Stopwatch.StartNew();
            // Pumps messages so that the form stays live until it is closed in the middle of the
            // blink's last pause.
            while (watch.ElapsedMilliseconds < 4800) { Application.DoEvents(); Thread.Sleep(5); }
            form.Close();
            // Waits for the blink to wake and make its last redraw after the form has closed.
            thread.Join();
            Assert.Null(raised);
        }

        [Fact]
        public void TheSplitterDistanceIsKeptInsideThePanelsMinimumSizes()
        {
            using (SplitContainer split = new SplitContainer { Orientation = Orientation.Horizontal, Height = 300, SplitterWidth = 4 })
            {
                split.Panel1MinSize = 25;
                split.Panel2MinSize = 25;
                // 500 is clamped to 300 height − 4 splitter − 25 minimum of Panel2 = 271; 3 is
                // then raised to the Panel1 minimum of 25.
                split.SplitterDistanceWithBorderCheck(500);
                Assert.Equal(271, split.SplitterDistance);
                split.SplitterDistanceWithBorderCheck(3);
                Assert.Equal(25, split.SplitterDistance);
            }
        }
    }
}
