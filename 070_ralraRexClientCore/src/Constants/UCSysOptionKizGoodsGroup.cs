/*
 * Edits an ordered list of goods-group sources that is stored as XML in a system option. _value
 * holds that list, and its Sources list is bound to the checked list box. Each row's check mark
 * mirrors the matching source's Use flag, paired by position. The up and down buttons move the
 * selected source one step. Check marks are copied into the objects before a move and reapplied
 * afterwards, because checks belong to list rows rather than to items. Control2Object(item)
 * records Use and Index for each source and serializes _value into VALUE.
 */
using System;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Presentations.BioPresentations;

namespace ralraRex.Client.Core.Constants
{
    public partial class UCSysOptionKizGoodsGroup : UserControl, ISysOptionEditor
	{
	    /// <summary>
	    /// Base64 text that StrToImg turns into the images for the up and down buttons in
	    /// InitializeComponent.
	    /// </summary>
	    private const string ArrowUp = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAAEnQAABJ0Ad5mH3gAAAAxSURBVDhPYxgJoIHhP5RFBgBphmGSAbJmkg3BphmGCQJsmtAx0YAsTchg1IAhARgYANa9O9n/f8q1AAAAAElFTkSuQmCC";
        private const string ArrowDown = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAAEnQAABJ0Ad5mH3gAAAAuSURBVDhPYxjuoIHhPxyTBUaqAciacGGCAJsmGCYaUKQZBijSDAMUaR4CgIEBAAoaO9mhDi2WAAAAAElFTkSuQmCC";
        /// <summary>
        /// The deserialized option value. It is set by Object2Control(item), and the up and down
        /// handlers reorder its Sources in place.
        /// </summary>
        private KizGoodsGroupInfo _value;

		public UCSysOptionKizGoodsGroup()
		{
			InitializeComponent();

            // CheckOnClick toggles a row with a single click. DisplayMember makes each row show
            // the source's Name property.
            listBox.CheckOnClick = true;
            listBox.DisplayMember = "Name";

            listBox.SelectedIndexChanged += ListBoxSelectedIndexChanged;

		    buttonUp.Click += ButtonUpClick;
            buttonDown.Click += ButtonDownClick;
        }

        private void ListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Up is disabled on the first row and Down on the last. For example, with 3 sources,
            // index 2 disables Down because 2 < 2 is false.
            buttonUp.Enabled = listBox.SelectedIndex > 0;
            buttonDown.Enabled = listBox.SelectedIndex < _value.Sources.Count - 1;
        }

        private void ButtonUpClick(object sender, EventArgs e)
        {
            var originalSelectedIndex = listBox.SelectedIndex;
            var newSelectedIndex = originalSelectedIndex - 1;

            if (newSelectedIndex < 0)
                return;

            // Check marks are saved into Use flags before reordering, so that Object2Control can
            // put them back on the shifted rows.
            Control2Object();
            // The data source is detached and reattached around the move so the list box rereads
            // the reordered list. The finally block restores the binding, the selection and the
            // checks even if the move throws.
            listBox.DataSource = null;
            try
            {
                // Moving index 2 up removes the item at 2 and inserts it at 1, and the selection
                // follows it to 1.
                var item = _value.Sources[originalSelectedIndex];
                _value.Sources.RemoveAt(originalSelectedIndex);
                _value.Sources.Insert(newSelectedIndex, item);
            }
            finally
            {
                listBox.DataSource = _value.Sources;
                listBox.SelectedIndex = newSelectedIndex;
                Object2Control();
            }
        }

        private void ButtonDownClick(object sender, EventArgs e)
        {
            var originalSelectedIndex = listBox.SelectedIndex;
            var newSelectedIndex = originalSelectedIndex + 1;

            // Down stops at the last index, and the move then mirrors ButtonUpClick.
            if (newSelectedIndex >= _value.Sources.Count)
                return;

            Control2Object();
            listBox.DataSource = null;
            try
            {
                var item = _value.Sources[originalSelectedIndex];
                _value.Sources.RemoveAt(originalSelectedIndex);
                _value.Sources.Insert(newSelectedIndex, item);
            }
            finally
            {
                listBox.DataSource = _value.Sources;
                listBox.SelectedIndex = newSelectedIndex;
                Object2Control();
            }
        }

        public UserControl Control
		{
			get { return this; }
		}

		public Exception ValidateValues()
		{
			return null;
		}

		public void Control2Object(SYS_OPTION item)
		{
            // The private overload refreshes Use and Index first, so the saved XML reflects the
            // current checks and order.
            Control2Object();

            item.VALUE = Kz.Xml<ClearXml>.AsString(_value);
        }

        private void Control2Object()
        {
            // Index records the list position, and Use is true only if that position is in
            // CheckedIndices. For example, with checked indices {0, 2}, the sources at 0 and 2 get
            // Use true and the one at 1 gets false.
            var index = 0;
            foreach (var source in _value.Sources)
            {
                source.Use = false;

                foreach (var ix in listBox.CheckedIndices)
                    if ((int)ix == index)
                    {
                        source.Use = true;
                        break;
                    }
                
                source.Index = index++;
            }
        }

        public void Object2Control(SYS_OPTION item)
		{
            _value = TryDeserialize(item.VALUE);
            // An empty stored list is filled with every name from
            // _EKizGoodsGroupSource.GetNames(), so the editor always has rows to show.
            if (_value.Sources.Count == 0)
                _value.Sources.AddRange(_EKizGoodsGroupSource.GetNames());

		    // The list is sorted before binding, so the rows appear in the list's sort order.
		    _value.Sources.Sort();

            listBox.DataSource = _value.Sources;
            Object2Control();
        }

        /// <summary>
        /// This relies on rows matching Sources one-to-one by position, which holds once Sources is
        /// the data source.
        /// </summary>
        private void Object2Control()
        {
            var index = 0;
            foreach (var source in _value.Sources)
                listBox.SetItemChecked(index++, source.Use);
        }

        private KizGoodsGroupInfo TryDeserialize(string xml)
        {
            try
            {
                // A blank or whitespace VALUE is replaced by an empty root element, which gives an
                // object with no sources. Any deserialization error yields a new default object.
                return Kz.Xml<ClearXml>.As<KizGoodsGroupInfo>(!String.IsNullOrWhiteSpace(xml) ? xml : "<KizGoodsGroupInfo/>");
            }
            catch
            {
                return new KizGoodsGroupInfo();
            }
        }

        /// <summary>
        /// Decodes the base64 text into bytes and loads an image from a memory stream over them.
        /// </summary>
        private static System.Drawing.Image StrToImg(string s)
        {
            using (var ms = new System.IO.MemoryStream(Convert.FromBase64String(s)))
                return System.Drawing.Image.FromStream(ms, true);
        }
    }
}
