/*
 * Builds a vertical form of label and text box rows inside a panel, one row per Add call, and
 * returns each row's trimmed text by index. Add places each row 40 pixels below the previous one.
 * It also keeps a shared column position, so that every text box lines up to the right of the
 * widest label. Clear resets that layout state and disposes the panel's controls so that rows can
 * be added again from the top.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace ralraRex.QueryExecutor.Client
{
    public partial class PromptUserControl : UserControl
    {
        private int _textBoxWidth = 200;

        private const int LeftIndent = 10;

        private const int HeightItem = 40;

        private readonly List<Control> _textBoxes;

        private int _top = 15;

        private int _left;

        public PromptUserControl()
        {
            InitializeComponent();
            _textBoxes = new List<Control>();
        }

        public int TextBoxWidth
        {
            // Values of 200 or less become 200, and only boxes added afterwards get the new width.
            set => _textBoxWidth = value > 200 ? value : 200;
            get => _textBoxWidth;
        }

        public string this[int index]
        {
            get
            {
                // An index outside the range returns an empty string instead of throwing.
                if (index > -1 && index < _textBoxes.Count && _textBoxes[index].Text != null)
                    return _textBoxes[index].Text.Trim();
                return "";
            }
        }

        public int Count => _textBoxes.Count;

        public int ContainerWidth => panel.Width;

        public int ContainerHeight => panel.Height;
        public bool AllFilled
        {
            get
            {
                foreach (var ctl in _textBoxes)
                {
                    // Whitespace-only text counts as empty, and with no rows the property returns
                    // true.
                    if(ctl.Text==null || ctl.Text.Trim() == "")
                        return false;
                }
                return true;
            }
        }

        public void Add(string title, string value)
        {
            panel.SuspendLayout();
            var label = new Label
            {
                Margin = new System.Windows.Forms.Padding(0),
                Padding = new System.Windows.Forms.Padding(0),
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                Top = _top,
                AutoSize = false,
                Left = LeftIndent,
                Text = title
            };
            label.Width = QueryExecutorUtils.GetTextWidth(label.Text, Font);
            panel.Controls.Add(label);
            // The column sits past the label's right edge plus the indent, with a minimum of 100;
            // a label at 10 with width 150 gives 170.
            var width = label.Left + label.Width + LeftIndent;
            width = width > 100 ? width : 100;
            // A wider label moves every earlier box right so the column stays aligned.
            if (_left < width)
            {
                _left = width;
                foreach (var textBox in _textBoxes)
                {
                    textBox.Left = _left;
                }
            }
            var tb = new TextBox
            {
                Top = _top,
                Left = _left,
                Text = value,
                Width = _textBoxWidth
            };
            _textBoxes.Add(tb);
            panel.Controls.Add(tb);
            _top += HeightItem;
            // For example, 3 rows give 3 * 40 + 20 = 140 pixels of height.
            panel.Height = _textBoxes.Count * HeightItem + 20;
            panel.Width = _left + _textBoxWidth + LeftIndent;
            panel.ResumeLayout(false);
        }

        public void Clear()
        {
            panel.Height = panel.Width = LeftIndent;
            _textBoxes.Clear();
            ClearControls();
            _top = 15;
            _left = 0;
        }

        private void ClearControls()
        {
            // The delegate must exist before the lambda below is assigned, so that the lambda can
            // call itself recursively.
            ParameterizedThreadStart clearControls = param => { }; // do nothing function to avoid compiling error
            clearControls = parameter =>
            {
                var controlCollection = (Control.ControlCollection)((object[])parameter)[0];
                // Takes the first child until none remain, clearing its nested children
                // depth-first before removing and disposing it.
                while (controlCollection.Count > 0)
                {
                    var control = controlCollection[0];
                    clearControls(new object[] { control.Controls });
                    controlCollection.Remove(control);
                    control.Dispose();
                }
            };
            clearControls(new object[] { panel.Controls });
        }
    }
}
