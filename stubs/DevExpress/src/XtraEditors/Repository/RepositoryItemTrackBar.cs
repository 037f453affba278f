// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTrackBar: the range, ticks and labels of a TrackBarControl.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int minimum, maximum = 10, tickFrequency = 1;

        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int TickFrequency { get { return tickFrequency; } set { tickFrequency = value; OnPropertiesChanged(); } }
        public bool ShowLabels { get; set; }
        public TrackBarLabelCollection Labels { get; } = new TrackBarLabelCollection();
        public Utils.AppearanceObject LabelAppearance { get; } = new Utils.AppearanceObject();

        /// <summary>Buffered: EditValueChanged waits until the value rests for EditValueChangedDelay ms.</summary>
        public Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public int EditValueChangedDelay { get; set; }

        public override BaseEdit CreateEditor() { return new TrackBarControl(); }
    }
}
