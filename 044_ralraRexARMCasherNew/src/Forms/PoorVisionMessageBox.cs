/*
 * Shows a modal message box in a large font and forwards fast key runs typed into it to the main
 * form. Show builds the box around an IKeysInterceptorForm, fills in the caption and the text,
 * then blocks until the box closes. While the box is open, ProcessCmdKey buffers each key that
 * arrives within 50 ms of the one before. When Return closes the box within 50 ms of the last key,
 * the buffered keys are replayed to the main form, so the run is not lost.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ralraRex.ARMCasherNew.Forms
{
    /// <summary>
    /// Специальное MessageBox для людей с плохим зрением
    /// </summary>
    public partial class PoorVisionMessageBox : BaseFocusedForm
    {
        private IKeysInterceptorForm mMainForm;
        
        /// <summary>
        /// The box is created per call and disposed when ShowDialog returns; owner receives any
        /// replayed keys.
        /// </summary>
        public static void Show(string text, string caption, IKeysInterceptorForm owner, bool useRTF = false, Color color = default(Color), bool autoclose = false)
        {
           using (var messageBox = new PoorVisionMessageBox(owner))
           {
               // Passing no color keeps the designer's background.
               if (color != default(Color))
               {
                   messageBox.BackColor = color;
               }
               messageBox.Text = caption;
               // With useRTF the text must be valid RTF markup; otherwise it is shown as plain
               // text.
               if (useRTF)
               {
                   messageBox.richTextBoxMessage.Rtf = text;
               }
               else
               {
                   messageBox.richTextBoxMessage.Text = text;
               }
               messageBox.ShowDialog();
           }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {            
            switch (keyData)
            {
                case Keys.Return:
                {
                    // Example: keys at 0, 20 and 40 ms, then Return at 55 ms, gives an interval of
                    // 15, so all three buffered keys are replayed. Return after 200 ms replays
                    // nothing.
                    if (keysInfo.Count > 0)
                    {
                        if (GetKeyPressInterval()<= 50)
                        {
                            foreach (var item in keysInfo)
                            {
                                var msgTemp = item.Item1;
                                mMainForm.ProcessCmdKeyFromChildForm(ref msgTemp, item.Item2);
                            }
                        }
                    }
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
                }

                case Keys.Escape:
                {
                    DialogResult = DialogResult.OK;
                    Close();
                    break;
                }

                // Mouse buttons and Scroll neither buffer nor restart the timer.
                case Keys.LButton:
                case Keys.RButton:
                case Keys.MButton:
                case Keys.Scroll:
                    break;

                default:
                {
                    // Each call resets the timer. A key that follows the previous press by more
                    // than 50 ms starts a new run, so the buffer holds only the latest fast run,
                    // including its first key.
                    if (GetKeyPressInterval() > 50)
                    {
                        keysInfo.Clear();
                    }
                    keysInfo.Add(new Tuple<Message, Keys>(msg, keyData));
                    break;
                }
            }
            
            // Runs for every key, including after Close.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public List<Tuple<Message, Keys>> keysInfo = new List<Tuple<Message, Keys>>();
        
        private DateTime previousKeyPressTime = DateTime.MinValue;
        
        /// <summary>
        /// Returns the milliseconds since the last call, capped at int.MaxValue, and resets the
        /// timestamp. The first call measures from DateTime.MinValue and so returns the cap.
        /// </summary>
        private int GetKeyPressInterval()
        {
            DateTime currentKeyPressTime = DateTime.Now;
            TimeSpan interval = currentKeyPressTime.Subtract(previousKeyPressTime);
            int resultInMs = interval.TotalMilliseconds > int.MaxValue ? int.MaxValue : (int)interval.TotalMilliseconds;
            previousKeyPressTime = DateTime.Now;
            return resultInMs;
        }

        public PoorVisionMessageBox(IKeysInterceptorForm mainForm)
        {
            mMainForm = mainForm;
            InitializeComponent();
        }
    }
}
