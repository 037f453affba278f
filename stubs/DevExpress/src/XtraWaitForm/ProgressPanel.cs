// Stand-in for DevExpress.XtraWaitForm.ProgressPanel: a "please wait" panel showing a caption and a
// description (plain labels; no animation).
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Animation;
using DevExpress.XtraEditors;

namespace DevExpress.XtraWaitForm
{
    /// <summary>
    /// Unlike DevExpress, which draws an animated wait indicator, this panel shows only two labels.
    /// </summary>
    public class ProgressPanel : PanelControl
    {
        private readonly Label caption = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 20, Text = "Пожалуйста, подождите" };
        private readonly Label description = new Label { Dock = DockStyle.Fill, AutoSize = false, Text = "Загрузка ..." };

        public ProgressPanel()
        {
            BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            Controls.Add(description);
            Controls.Add(caption);
            AppearanceCaption.Changed += (s, e) => { AppearanceCaption.ApplyTo(caption); caption.TextAlign = AppearanceCaption.TextOptions.ToContentAlignment(); };
            AppearanceDescription.Changed += (s, e) => { AppearanceDescription.ApplyTo(description); description.TextAlign = AppearanceDescription.TextOptions.ToContentAlignment(); };
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();

        public string Caption { get { return caption.Text; } set { caption.Text = value; } }
        public string Description { get { return description.Text; } set { description.Text = value; } }
        public bool ShowDescription { get { return description.Visible; } set { description.Visible = value; } }

        /// <summary>Where the caption and description sit in the panel.</summary>
        public ContentAlignment ContentAlignment { get { return caption.TextAlign; } set { caption.TextAlign = description.TextAlign = value; } }

        /// <summary>
        /// These five settings are only stored and change nothing shown, whereas in DevExpress they
        /// shape the wait animation, spacing and tooltips.
        /// </summary>
        public int BarAnimationElementThickness { get; set; }
        public int RingAnimationDiameter { get; set; }
        public int CaptionToDescriptionDistance { get; set; }
        public bool ShowToolTips { get; set; }
        public WaitingAnimatorType WaitAnimationType { get; set; }
    }
}
