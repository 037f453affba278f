/*
 * A text box with two buttons docked on its right: a select button and a clear button. It builds
 * on the button-edit base. Clicking either button, or pressing its configured key combination
 * while the control has focus, raises a matching public event; the control does nothing else in
 * response. Value reads and writes Text directly, while DataMemberId and ValueId are only stored
 * for callers to use. The clear button paints a two-pixel-wide cross on top of its normal drawing.
 */
#region using

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Design;
using System.Drawing;
using System.Windows.Forms;

using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.TabOrder;

#endregion

namespace ralraRex.Controls.NewControls
{
    public class ralraRexSelectEdit : ralraRexButtonEditBase, IDataIdAware, ICustomContainerControl
    {
        private string dataMemberId;
        private long valueId;
        private Keys selectButtonShortcut;
        private Keys closeButtonShortcut;


        #region Implementation of IDataIdAware

        public string DataMemberId
        {
            get { return dataMemberId; }
            set { dataMemberId = value; }
        }

        public override string Value
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public long ValueId
        {
            get { return valueId; }
            set { valueId = value; }
        }

        public Keys SelectButtonShortcut
        {
            get { return selectButtonShortcut; }
            set { selectButtonShortcut = value; }
        }

        public Keys CloseButtonShortcut
        {
            get { return closeButtonShortcut; }
            set { closeButtonShortcut = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Registers the control with a designer or component container after normal construction;
        /// a null container fails at the Add call.
        /// </summary>
        public ralraRexSelectEdit(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public ralraRexSelectEdit()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties
        [Browsable(false)]
        public InternalButton SelectButton
        {
            get { return selectButton; }
        }

        [Browsable(false)]
        public InternalButton CloseButton
        {
            get { return closeButton; }
        }
        #endregion
        [ControlName("Кнопка: Выбор", false)]
        private InternalButton selectButton;
        [ControlName("Кнопка: Очистить", false)]
        private CloseButtonClass closeButton;

        public event EventHandler SelectButtonClick;
        protected virtual void OnSelectButtonClick(EventArgs e)
        {
            if (SelectButtonClick != null)
                SelectButtonClick(this, e);
        }

        public event EventHandler CloseButtonClick;
        protected virtual void OnCloseButtonClick(EventArgs e)
        {
            if (CloseButtonClick != null)
                CloseButtonClick(this, e);
        }

        /// <summary>
        /// The base handler runs first. Each shortcut is compared with the full KeyData, modifiers
        /// included, so Ctrl+F does not match a shortcut of plain F. If both shortcuts are the same
        /// keys, the select event fires and then the close event.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyData == selectButtonShortcut)
                OnSelectButtonClick(EventArgs.Empty);

            if (e.KeyData == closeButtonShortcut)
                OnCloseButtonClick(EventArgs.Empty);
        }

        #region InitializeComponent
        /// <summary>
        /// The select button's Size is set after its Width, so it ends up 20 pixels wide. The clear
        /// button keeps the vertical scroll bar width.
        /// </summary>
        private void InitializeComponent()
        {
            selectButton = new InternalButton(this);
            var sb = selectButton;
            sb.FlatStyle = FlatStyle.System;
            sb.Dock = DockStyle.Right;
            sb.Width = SystemInformation.VerticalScrollBarWidth;
            sb.Name = "selectButton";
            sb.TabStop = false;
            sb.Text = "...";
            sb.Size = new Size(20, sb.Size.Height);
            sb.Click += (sender, e) => OnSelectButtonClick(e);
            Controls.Add(sb);

            closeButton = new CloseButtonClass(this);
            var cb = closeButton;
            cb.FlatStyle = FlatStyle.System;
            cb.Dock = DockStyle.Right;
            cb.Width = SystemInformation.VerticalScrollBarWidth;
            cb.Name = "closeButton";
            cb.TabStop = false;
            cb.Text = "r";
            cb.TextAlign = ContentAlignment.MiddleCenter;
            cb.Font = new Font("Webdings", Font.Size + 2);
            cb.Click += (sender, e) => OnCloseButtonClick(e);
            Controls.Add(cb);
        }
        #endregion
        /// <summary>
        /// A clear button that draws its own cross over whatever the base button paints.
        /// </summary>
        public class CloseButtonClass : InternalButton
        {
            public CloseButtonClass(ralraRexButtonEditBase parent) : base(parent)
            {
            }

            protected override void OnPaint(PaintEventArgs pevent)
            {
                base.OnPaint(pevent);
                // The cross is sized from the client rectangle, so a partial repaint draws it at
                // the same size and place as a full one.
                var square = ClientRectangle;
                // Shrinks the client area by 5 pixels per side and shifts it 1 pixel left; a 20x20
                // button gives a 10x10 square at X 4..14, Y 5..15.
                square.Inflate(-5, -5);
                square.Offset(-1, 0);
                // A new brush and pen are made on every paint, using the system control-text
                // colour.
                var themeColor = SystemColors.ControlText;
                var brush = new SolidBrush(themeColor);
                var pen = new Pen(brush);
                var start = new Point(square.Left, square.Top);
                var head = new Point(start.X, start.Y);
                var tail = new Point(square.Right, square.Bottom);
                // Each diagonal is drawn twice, one pixel apart, to make it two pixels thick. For
                // a 20x20 button this first stroke runs from (4,5) to (14,15), then from (5,5) to
                // (15,15).
                pevent.Graphics.DrawLine(pen, head, tail);
                head.Offset(1, 0);
                tail.Offset(1, 0);
                pevent.Graphics.DrawLine(pen, head, tail);
                // The opposite diagonal goes from the top right to the bottom left. For the 20x20
                // case it runs from (14,5) to (4,15), then from (15,5) to (5,15).
                head = new Point(square.Right, start.Y);
                tail = new Point(square.X, square.Bottom);
                pevent.Graphics.DrawLine(pen, head, tail);
                head.Offset(1, 0);
                tail.Offset(1, 0);
                pevent.Graphics.DrawLine(pen, head, tail);
            }
        }
    }
}
