/*
 * Edits help task settings in a Windows Forms user control. LoadSettings keeps the settings object
 * it is given. The control publishes a ControlDataChanged event, stored in a private delegate
 * field that OnControlDataChanged invokes. The designer layout adds no child controls, only a
 * name, size and font-based scaling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.UpdateServer.Tasks.Controls
{
    public class HelpSettingsControl : UserControl, ITaskSettingsEditor
    {
        public HelpSettingsControl()
        {
            InitializeComponent();
        }

        private HelpTaskSettings _settings;
        #region ITaskSettingsEditor Members

        public void LoadSettings(ITaskSettings settings)
        {
            // The cast throws InvalidCastException for any other ITaskSettings type, while a null
            // argument passes the cast and leaves the field null.
            _settings = (HelpTaskSettings)settings;
        }


        public void SaveSettings()
        {

        }

        /// <summary>
        /// Backing delegate for ControlDataChanged, null while no handler is attached.
        /// </summary>
        private EventHandler ControlDataChangedEvent;

        public event EventHandler ControlDataChanged
        {
            add
            {
                EventHandler _temp = null;
                EventHandler _temp2 = ControlDataChangedEvent;
                do
                {
                    _temp = _temp2;
                    // CompareExchange writes the combined delegate only if the field still holds
                    // the value read into _temp2; otherwise it returns the newer value and the
                    // loop retries with it.
                    _temp2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ControlDataChangedEvent, (EventHandler)System.Delegate.Combine(_temp, value), _temp2);
                }
                while (_temp2 != _temp);
            }
            remove
            {
                EventHandler _temp = null;
                EventHandler _temp2 = ControlDataChangedEvent;
                do
                {
                    _temp = _temp2;
                    // Same retry loop as add but with Delegate.Remove, so removing a handler that
                    // was never added leaves the list unchanged.
                    _temp2 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ControlDataChangedEvent, (EventHandler)System.Delegate.Remove(_temp, value), _temp2);
                }
                while (_temp2 != _temp);
            }
        }

        protected virtual void OnControlDataChanged(EventArgs e)
        {
            // Handlers run only when at least one is attached, because invoking a null delegate
            // would throw.
            if ((ControlDataChangedEvent != null))
            {
                ControlDataChangedEvent(this, e);
            }
        }

        #endregion

        #region Win Form Designer generated code
        /// <Summary>
        /// Required designer variable.
        /// </Summary>
        private System.ComponentModel.IContainer components = null;

        /// <Summary>
        /// Clean up any resources being used.
        /// </Summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!(components == null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <Summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </Summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            //HelpSettingsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HelpSettingsControl";
            this.Size = new System.Drawing.Size(338, 54);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
