// Stand-in for DevExpress.XtraBars.Alerter.AlertControl: shows short alert windows (caption, text and an
// image); BeforeFormShow and GetDesiredAlertFormWidth let handlers log or size them.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Alerter
{
    public class AlertControl : Component
    {
        public AlertControl(IContainer container) { container.Add(this); }

        /// <summary>
        /// AllowHotTrack, AutoHeight, ShowPinButton, ShowToolTips, Images, AppearanceCaption and
        /// AppearanceHotTrackedText are only stored in this stub, unlike DevExpress, where they
        /// change how the alert windows look and behave.
        /// </summary>
        public bool AllowHotTrack { get; set; } = true;
        public bool AutoHeight { get; set; }
        public bool ShowPinButton { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public object Images { get; set; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHotTrackedText { get; } = new AppearanceObject();

        public event AlertFormEventHandler BeforeFormShow;
        public event GetDesiredFormWidthEventHandler GetDesiredAlertFormWidth;

        public void Show(Form owner, string caption, string text) { Show(owner, caption, text, null); }

        public void Show(Form owner, string caption, string text, Image image)
        {
            var w = new AlertFormWidthEventArgs(250);
            GetDesiredAlertFormWidth?.Invoke(this, w);
            var form = new AlertFormCore(this, new AlertInfo(caption, text, image), w.Width);
            BeforeFormShow?.Invoke(this, new AlertFormEventArgs(form));
            form.Show(owner);
        }
    }
}
