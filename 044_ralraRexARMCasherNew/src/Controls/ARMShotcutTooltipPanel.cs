/*
 * Shows a bottom-docked strip of shortcut hint tiles, each a nested control that frames a key
 * caption around a description label. All tiles live in Items. When the panel's handle is created,
 * it shows the tiles that have no modifier and starts a 100 ms timer. On each tick, while the
 * parent form has focus, the held modifier keys are reduced to a single Shift, Control or Alt. The
 * visible controls are rebuilt only when that value changes, and the current tiles stay if none
 * match. Each tile resizes itself from the measured widths of its two texts whenever its text is
 * refreshed.
 */
using ralraRex.ARMCasher;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.MetaData.Core;
using System.Drawing;
using System.ComponentModel;
using ralraRex.ARMCommon;

namespace ralraRex.ARMCasherNew.Controls
{
    /// <summary>
    /// Панель быстрых клавиш ARM, позиционируется снизу. Применяется ко всем панелям, где есть быстрые клавиши
    /// </summary>
    public class ARMShotcutTooltipPanel : FlowLayoutPanel
    {
        // Модификатор, который сейчас нажат
        private Keys currentModifier;

        // Таймер для изменения подсказок по быстрым клавишам при изменении модификатора
        private readonly Timer timer;

        /// <summary>
        /// Container that owns the designer's image list; it is disposed in Dispose.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// One hint tile: the group box text is the key caption and the docked label inside it
        /// holds the description; Style picks VisualManager fonts with uppercase text (New) or
        /// Arial fonts with text as given (Old).
        /// </summary>
        public class ARMShotcutTooltipPanelItem : UserControl
        {
            private Keys modifier = Keys.None;
            private Keys key = Keys.None;
            private string keyName;
            private string tooltip;
            private string tooltipShort;
            private string _title;
            private Label labelToolTip;
            private Control groupBoxKey;

            /// <summary>
            /// Внешний вид
            /// </summary>
            public ArmStyle Style { get; set; }

            /// <summary>
            /// Set only by the constructors taking Keys; tiles built from a plain key name keep
            /// None, so they match only when no modifier is held.
            /// </summary>
            public Keys Modifier
            {
                get { return modifier; }
            }

            public Keys Key
            {
                get { return key; }
            }

            public string Tooltip
            {
                get { return tooltip; }
                set
                {
                    tooltip = value;
                    RefreshText();
                }
            }

            public string TooltipShort
            {
                get { return tooltipShort; }
                set
                {
                    tooltipShort = value;
                    RefreshText();
                }
            }

            /// <summary>
            /// Builds the label inside the group box, both filling the tile, and must run before
            /// RefreshText, which writes to both; fonts depend on Style at this moment.
            /// </summary>
            private void InitializeComponents()
            {
                groupBoxKey = new GroupBoxEx();
                labelToolTip = new Label();

                labelToolTip.AutoSize = false;
                labelToolTip.AutoEllipsis = true;
                labelToolTip.Dock = DockStyle.Fill;
                labelToolTip.Text = string.Empty;
                if (Style == ArmStyle.New)
                {
                    labelToolTip.Font = VisualManager.ShortcutFont;
                    labelToolTip.ForeColor = VisualManager.ForeColor;
                }
                else
                {
                    labelToolTip.Font = new Font(Font, FontStyle.Regular);
                }

                groupBoxKey.Controls.Add(labelToolTip);
                groupBoxKey.AutoSize = true;
                groupBoxKey.Dock = DockStyle.Fill;
                groupBoxKey.Text = string.Empty;
                if (Style == ArmStyle.New)
                {
                    groupBoxKey.Font = VisualManager.ShortcutFont;
                    groupBoxKey.ForeColor = VisualManager.ForeColor;
                }
                else
                {
                    groupBoxKey.Font = new Font("Arial", 10f, FontStyle.Bold);
                }
                Controls.Add(groupBoxKey);
            }

            /// <summary>
            /// Outside design mode and when IsGardeliaLic is false, the label switches to bold
            /// Arial 10, and RefreshText re-measures so the tile fits the larger font.
            /// </summary>
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                if (!Utils.IsDesignMode(this) && !AppConfigurator.IsGardeliaLic)
                {
                    labelToolTip.Font = new Font("Arial", 10f, FontStyle.Bold);
                    RefreshText();
                }
            }

            /// <summary>
            /// Style is assigned before InitializeComponents because that method reads it to choose
            /// fonts.
            /// </summary>
            private ARMShotcutTooltipPanelItem(ArmStyle style = ArmStyle.Old)
            {
                Style = style;
                InitializeComponents();
            }

            /// <summary>
            /// The caption is both key names joined, e.g. Keys.Control and Keys.F5 give "Ctrl+" +
            /// "F5" = "Ctrl+F5".
            /// </summary>
            public ARMShotcutTooltipPanelItem(Keys modifier, Keys key,
                string tooltip, ArmStyle style = ArmStyle.Old)
                : this(GetKeyName(modifier) + GetKeyName(key), tooltip, style)
            {
                this.modifier = modifier;
                this.key = key;
            }

            /// <summary>
            /// Item1 is the full tooltip shown on hover, and Item2 is the short text shown on the
            /// tile.
            /// </summary>
            public ARMShotcutTooltipPanelItem(Keys modifier, Keys key, 
                Tuple<string,string> tooltips_Full_Short,
                ArmStyle style = ArmStyle.Old)
                : this(GetKeyName(modifier) + GetKeyName(key), tooltips_Full_Short.Item1, tooltips_Full_Short.Item2, style)
            {
                this.modifier = modifier;
                this.key = key;
            }

            /// <summary>
            /// A non-empty title is shown as the caption in place of the key name.
            /// </summary>
            public ARMShotcutTooltipPanelItem(Keys modifier, Keys key,
                Tuple<string, string> tooltips_Full_Short, string title, ArmStyle style = ArmStyle.Old)
                : this(GetKeyName(modifier) + GetKeyName(key), tooltips_Full_Short.Item1, tooltips_Full_Short.Item2, style)
            {
                this.modifier = modifier;
                this.key = key;
                _title = title;
            }

            public ARMShotcutTooltipPanelItem(Keys modifier, Keys key, string tooltip, string title, ArmStyle style = ArmStyle.Old)
                : this(GetKeyName(modifier) + GetKeyName(key), tooltip, style)
            {
                this.modifier = modifier;
                this.key = key;
                _title = title;
            }

            /// <summary>
            /// Stores the texts, then calls RefreshText so the tile is sized to them right away.
            /// </summary>
            public ARMShotcutTooltipPanelItem(string keyName, string tooltip, string tooltipShort, ArmStyle style = ArmStyle.Old)
                : this(style)
            {
                this.keyName = keyName;
                this.tooltip = tooltip;
                this.tooltipShort = tooltipShort;
                RefreshText();
            }

            /// <summary>
            /// tooltipShort stays null, so the label falls back to the full tooltip.
            /// </summary>
            public ARMShotcutTooltipPanelItem(string keyName, string tooltip, ArmStyle style = ArmStyle.Old)
                : this(style)
            {
                this.keyName = keyName;
                this.tooltip = tooltip;
                RefreshText();
            }

            /// <summary>
            /// Peels off Control, Alt and Shift in that order, adding a prefix for each, then
            /// appends the remaining key's enum name; e.g. Control|Shift|Enter gives
            /// "Ctrl+Shift+Enter", a modifier alone gives "Ctrl+" with a trailing plus, and None
            /// gives an empty string.
            /// </summary>
            private static string GetKeyName(Keys value)
            {
                var result = value;
                var current = string.Empty;

                if (result.HasFlag(Keys.Control))
                {
                    current += "Ctrl+";
                    // XOR clears the flag, which HasFlag has just confirmed is set, so the
                    // remaining value is the key alone.
                    result = result ^ Keys.Control;
                }
                if (result.HasFlag(Keys.Alt))
                {
                    current += "Alt+";
                    result = result ^ Keys.Alt;
                }
                if (result.HasFlag(Keys.Shift))
                {
                    current += "Shift+";
                    result = result ^ Keys.Shift;
                }

                if (result == Keys.None)
                {
                    return current;
                }

                var str = result.ToString();
                // Enter and Return share one Keys value, so the name is fixed explicitly rather
                // than left to ToString.
                if (result == Keys.Enter)
                {
                    str = "Enter";
                }
                if (result == Keys.Escape)
                {
                    str = "Esc";
                }
                return current + str;
            }

            /// <summary>
            /// The label shows the short text when it is non-null, else the full tooltip; the
            /// caption shows the title when it is non-empty, else the key name; both show the full
            /// tooltip on hover. In New style, tooltip must be non-null because ToUpper is called
            /// on it.
            /// </summary>
            private void RefreshText()
            {
                var tooTip = new System.Windows.Forms.ToolTip();
                if (Style == ArmStyle.New)
                {
                    labelToolTip.Text = (tooltipShort == null ? tooltip : tooltipShort).ToUpper();
                    groupBoxKey.Text = (string.IsNullOrEmpty(_title) ? keyName : _title).ToUpper();
                    tooTip.SetToolTip(labelToolTip, tooltip.ToUpper());
                    tooTip.SetToolTip(groupBoxKey, tooltip.ToUpper());
                }
                else
                {
                    labelToolTip.Text = tooltipShort == null ? tooltip : tooltipShort;
                    groupBoxKey.Text = string.IsNullOrEmpty(_title) ? keyName : _title;
                    tooTip.SetToolTip(labelToolTip, tooltip);
                    tooTip.SetToolTip(groupBoxKey, tooltip);
                }

                //Ниже приводим к этому виду, т.к. одновременно используем 2 шрифта
                var tooltipTextSize = TextRenderer.MeasureText(labelToolTip.Text, labelToolTip.Font);
                // Each text is measured with its own font. E.g. with a 40 px caption, a 90 px
                // label, zero padding and 3 px margins, gbWidth = 3+40+3 = 46, lblWidth = 90, and
                // Width = 3+90+3 = 96.
                var titleTextSize = TextRenderer.MeasureText(groupBoxKey.Text, groupBoxKey.Font);
                var lblWidth = labelToolTip.Padding.Left + tooltipTextSize.Width + labelToolTip.Padding.Right;
                var gbWidth = groupBoxKey.Margin.Left + groupBoxKey.Padding.Left + titleTextSize.Width + groupBoxKey.Margin.Right;
                if (Style == ArmStyle.New)
                {
                    Width = groupBoxKey.Margin.Left + Math.Max(gbWidth, lblWidth) + groupBoxKey.Margin.Right;
                    // Height fits one line of the caption font above one line of the label font,
                    // plus the paddings of both controls.
                    Height = groupBoxKey.Padding.Top + groupBoxKey.Font.Height + 
                        labelToolTip.Padding.Top + labelToolTip.Font.Height + labelToolTip.Padding.Bottom + groupBoxKey.Padding.Bottom;
                }
                else
                {
                    this.Width = groupBoxKey.Margin.Left + Math.Max(gbWidth, lblWidth) + groupBoxKey.Margin.Right;
                    this.Height = groupBoxKey.Padding.Top + groupBoxKey.Font.Height + labelToolTip.Padding.Top + labelToolTip.Font.Height + labelToolTip.Padding.Bottom + groupBoxKey.Padding.Bottom;
                }
            }
        }

        /// <summary>
        /// Callers fill this list. Tiles reach the screen only through GenerateTooltipPanels, so a
        /// tile added later appears at the next modifier change or handle creation.
        /// </summary>
        public List<ARMShotcutTooltipPanelItem> Items
        {
            get { return items; }    
        }

        private List<ARMShotcutTooltipPanelItem> items = new List<ARMShotcutTooltipPanelItem>();

        /// <summary>
        /// The timer is created here but started only once a handle exists; HandleDestroyed stops
        /// and disposes it.
        /// </summary>
        public ARMShotcutTooltipPanel()
        {
            InitializeComponent();

            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += timer_Tick;
            this.HandleDestroyed += ARMShotcutTooltipPanel_HandleDestroyed;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            // Обновить всегда при наборе Handle
            base.OnHandleCreated(e);
            // The Load handler ignores its arguments, so null is passed; this shows the
            // no-modifier tiles each time a handle is created.
            ARMShotcutTooltipPanel_Load(null, null);
        }

        private void ARMShotcutTooltipPanel_Load(object sender, EventArgs e)
        {
            if (!Utils.IsDesignMode(this))
            {
                GenerateTooltipPanels(Keys.None);
                timer.Start();
            }
            else
            {
                // In the designer, a single placeholder tile replaces the real ones.
                if (Utils.IsDesignMode(this))
                {
                    Controls.Clear();
                    var item = new ARMShotcutTooltipPanelItem(Keys.None, Keys.NoName, "Подсказки");
                    Controls.Add(item);
                }
            }
        }

        private void ARMShotcutTooltipPanel_HandleDestroyed(object sender, EventArgs e)
        {
            if (!Utils.IsDesignMode(this))
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            var parentForm = FindForm();
            // Modifier keys are tracked only while this panel's form holds focus, so other windows
            // do not change the hints.
            if (parentForm == null || !parentForm.ContainsFocus)
            {
                return;
            }

            // Shift wins over everything, Control counts only without Alt, and any Alt reads as
            // Alt; e.g. Ctrl+Shift gives Shift and Ctrl+Alt gives Alt.
            var modifiers = ModifierKeys;
            if ((modifiers & Keys.Shift) != 0)
            {
                modifiers = Keys.Shift;
            }
            else if ((modifiers & Keys.Control) != 0 && (modifiers & Keys.Alt) == 0)
            {
                modifiers = Keys.Control;
            }
            else if ((modifiers & Keys.Alt) != 0)
            {
                modifiers = Keys.Alt;
            }
            else
            {
                modifiers = Keys.None;
            }

            // The controls are rebuilt only when the reduced modifier changes, not on every tick.
            if (currentModifier == modifiers)
            {
                return;
            }

            currentModifier = modifiers;
            GenerateTooltipPanels(modifiers);
        }

        private void GenerateTooltipPanels(Keys modifier)
        {
            // Замораживание для более плавного и безопасного обновления Panel
            this.SuspendLayout();
            try
            {
                var tooltipPanels = new List<ARMShotcutTooltipPanelItem>();
                foreach (var item in items)
                {
                    // A tile matches on an exact modifier or, when a modifier is held, on a
                    // modifier that includes that flag; e.g. a Control|Shift tile shows both while
                    // Shift is held and while Control alone is held.
                    if (item.Modifier.Equals(modifier) || (modifier != Keys.None && item.Modifier.HasFlag(modifier)))
                    {
                        tooltipPanels.Add(item);
                    }
                }

                if (tooltipPanels.Count == 0)
                {
                    // Если нет подсказок, то оставить старые подсказки
                    return;
                }

                // Controls.Clear detaches the tiles without disposing them, so they stay in items
                // for reuse.
                Controls.Clear();
                foreach (var tooltipPanel in tooltipPanels)
                {
                    Controls.Add(tooltipPanel);
                }
            }
            finally
            {
                // Необходимо сделать обязательно!!! Иначе панель не будет работать
                this.ResumeLayout();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads a four-image list from resources into the container, then makes the panel
        /// auto-size, with a single border, docked to the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARMShotcutTooltipPanel));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // imageList
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "кнопка подсказка 1.png");
            this.imageList.Images.SetKeyName(1, "кнопка подсказка 2.png");
            this.imageList.Images.SetKeyName(2, "кнопка подсказка 3.png");
            this.imageList.Images.SetKeyName(3, "кнопка подсказка 4.png");
            // ARMShotcutTooltipPanel
            this.AutoSize = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Size = new System.Drawing.Size(727, 48);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Created with the components container, so it is disposed along with it.
        /// </summary>
        protected internal ImageList imageList;

    }
}
