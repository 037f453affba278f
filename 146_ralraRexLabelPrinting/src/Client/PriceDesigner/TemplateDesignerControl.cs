/*
 * Provides a WinForms designer for label templates. It has a toolbox built by reflection from the
 * attributed properties of the item type given to Init, a preview area (SpacePanel) that holds
 * rectangular sections, and a property grid that shows the model of the selected control. Dropping
 * an element creates a control, registers a SpaceElement model for it in spaceElements, and
 * re-lays out its section; nearly every handler looks controls up in that map, so a control must
 * be registered before its events run. Sections can be moved, resized, merged, or generated as a
 * locked table. The design round-trips through XML (ToXmlDocument and FromXml), and IsModified
 * compares a hash of the current XML with the baseline text stored on load or save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using ralraRex.MetaData.Core;
using System.IO;
using System.Xml;
using System.Reflection;
using ralraRex.Kiz.Extensions;

namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    /// <summary>
    /// Init must run before the toolbox is filled or any XML is loaded, because both build their
    /// element lists from printItemType.
    /// </summary>
    public class TemplateDesignerControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox2;
        private ucToolbox ucToolbox1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox tbHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbWidth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox cbBorder;
        private System.Windows.Forms.Panel SpacePanel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.PropertyGrid pGrid;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TableLayoutPanel MainTableLayoutPanel;
        /// <summary>
        /// Windows code page 1251. It names the encoding in the XML declaration, is used when Save
        /// and SaveAs write files, and is exposed through the Encoding property.
        /// </summary>
        private readonly Encoding _encoding;

        /// <summary>
        /// One toolbox entry. Name is the element id that becomes the control's Tag and the name
        /// written to XML; Text is the caption.
        /// </summary>
        private class LabelElement
        {
            public string Name = string.Empty;
            public string Text = string.Empty;
            public string Description = string.Empty;

            /// <summary>
            /// A section is recognised only by its id, so a LabelElement built with Name
            /// "ID_CONTAINER" and no text, as in SpacePanel_DragDrop, still counts as one.
            /// </summary>
            public bool IsContainer
            {
                get
                {
                    return Name == "ID_CONTAINER";
                }
            }

            public static LabelElement CreateSection()
            {
                return new LabelElement() { Name = "ID_CONTAINER", Text = "Секция" };
            }
        }

        /// <summary>
        /// Setting the name always raises FileNameChanged, even when the value is unchanged. Save
        /// writes to this path, so with an empty name the writer fails and Save only reports the
        /// error.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                OnFileNameChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Raised synchronously from the FileName setter; New and SaveAs both go through the
        /// setter, so hosts see those changes.
        /// </summary>
        public event EventHandler FileNameChanged;
        private void OnFileNameChanged(EventArgs e)
        {
            if (FileNameChanged != null)
                FileNameChanged(this, e);
        }

        public override System.Windows.Forms.DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                base.Dock = value;
            }
        }

        #region Модификация
        /// <summary>
        /// Reports unsaved changes by hashing the XML produced now and the baseline text in
        /// xmlForCompare; a differing hash means modified.
        /// </summary>
        public bool IsModified
        {
            get
            {
                // With no baseline and no registered controls, as after New or on a fresh control,
                // the design counts as unchanged. Once anything is placed without a baseline, the
                // current XML is compared with an empty string and reads as modified.
                if (string.IsNullOrWhiteSpace(xmlForCompare) && spaceElements.Count == 0)
                    return false;

                string xml = ToXml();
                string currentHash = GetStringHash(xml);
                string hash = GetStringHash(xmlForCompare);
                return currentHash != hash;
            }
        }

        /// <summary>
        /// Hashes the string's bytes in the system default encoding, read through
        /// IgnoreWhitespaceStream. Both sides of IsModified go through this same path, so the two
        /// hashes are always computed the same way.
        /// </summary>
        private string GetStringHash(string value)
        {
            Encoding encoding = Encoding.Default;
            using (Stream stream = new MemoryStream(encoding.GetBytes(value)))
            {
                using (IgnoreWhitespaceStream ignoreWhitespaceStream = new IgnoreWhitespaceStream(stream))
                    return MD5Hash.ComputeHash(ignoreWhitespaceStream);
            }
        }
        #endregion
        private string _fileName = string.Empty;
        
        /// <summary>
        /// A null entry yields a null toolbox item; GetElementList uses null entries as separators,
        /// and they reach the toolbox as such.
        /// </summary>
        private ToolboxItem ToToolboxItem(LabelElement le)
        {
            if (le != null)
                return new ToolboxItem() { Text = le.Text, Description = le.Text, Tag = le };
            return null;
        }

        /// <summary>
        /// Builds the toolbox order: the section entry, a separator, the attribute-defined fields
        /// sorted by caption, another separator, then the IMAGE and LABEL entries.
        /// GetLabelElementById searches this same list, so an id missing here cannot be loaded from
        /// XML.
        /// </summary>
        private IEnumerable<LabelElement> GetElementList()
        {
            List<LabelElement> res = new List<LabelElement>();
            res.Add(LabelElement.CreateSection());
            res.Add(null);//Десепаратор
            res.AddRange(GetStandartElementList());
            res.Add(null);
            LabelElement img = new LabelElement();
            img.Name = "IMAGE";
            img.Text = "Картинка";
            img.Description = "Картинка";
            res.Add(img);
            LabelElement lbl = new LabelElement();
            lbl.Name = "LABEL";
            lbl.Text = "Текст";
            lbl.Description = "Текст";
            res.Add(lbl);
            return res;
        }

        /// <summary>
        /// Reflects over the public properties of printItemType; only properties carrying
        /// LabelElementAttribute become elements. Requires Init to have set printItemType first.
        /// </summary>
        IEnumerable<LabelElement> GetStandartElementList()
        {
            List<LabelElement> res = new List<LabelElement>();
            foreach (PropertyInfo pi in printItemType.GetProperties())
                if (pi.IsDefined(typeof(LabelElementAttribute), false))
                {
                    LabelElementAttribute attr = (LabelElementAttribute)pi.GetCustomAttributes(typeof(LabelElementAttribute), false)[0];
                    LabelElement lbe = new LabelElement();
                    lbe.Name = attr.Name;
                    // An attribute without an explicit name falls back to the property name, which
                    // then becomes the element id used in Tags and XML.
                    if (lbe.Name == null)
                        lbe.Name = pi.Name;
                    lbe.Text = attr.Text;
                    lbe.Description = attr.Description;
                    res.Add(lbe);
                }
            // Sorting by caption only sets the display order; ids are not affected.
            res.Sort(delegate(LabelElement a, LabelElement b)
            {
                return a.Text.CompareTo(b.Text);
            }
            );
            return res;
        }

        /// <summary>
        /// Adds one toolbox item per entry of GetElementList, in order, separators included.
        /// </summary>
        private void LoadElementList()
        {
            foreach (LabelElement le in GetElementList())
                ucToolbox1.Add(ToToolboxItem(le));
        }

        private Type printItemType;

        /// <summary>
        /// Stores the item type and fills the toolbox. It must precede OpenXml, because loading
        /// resolves element ids through the same reflected list.
        /// </summary>
        public void Init(Type itemType)
        {
            this.printItemType = itemType;
            LoadElementList();
        }

        /// <summary>
        /// Rebuilds the section's text template so that it holds one placeholder per data field.
        /// Data fields are the tagged children other than LABEL, IMAGE and "text"; a LABEL child
        /// resets the template to empty first. Missing placeholders {0} to {n-1} are then appended
        /// in order. For example, an empty template in a section with two data fields becomes
        /// "{0}{1}", and "Price {0}" with two fields becomes "Price {0}{1}".
        /// </summary>
        private void NormolyzeTemplateText(Panel Section)
        {
            SpaceContainerElement spcont = spaceElements[Section] as SpaceContainerElement;
            List<Control> l = new List<Control>();
            foreach (Control ctrl in Section.Controls)
                if (ctrl.Tag != null)
                {
	                if (ctrl.Tag.ToString() != "LABEL" && ctrl.Tag.ToString() != "IMAGE" && ctrl.Tag.ToString() != "text")
	                    l.Add(ctrl);
	                else if (ctrl.Tag.ToString() == "LABEL")
	                    spcont.TextTemplate = string.Empty;
                }
            // Each index is checked on its own, so existing placeholders stay where they are and
            // only the absent ones are added at the end.
            for (int i = 0; i < l.Count; i++)
                if (!spcont.TextTemplate.Contains("{" + i.ToString() + "}"))
                    spcont.TextTemplate = spcont.TextTemplate + "{" + i.ToString() + "}";
        }

        /// <summary>
        /// Supplies the sample text a new control shows in the designer: fixed sample words for
        /// four known ids, and the element's caption for everything else.
        /// </summary>
        private object GetDefaultValue(LabelElement le)
        {
            switch (le.Name)
            {
                case "DRUGSTORE_NAME":
                    return "Аптека";
                case "GOODS_NAME":
                    return "Товар";
                case "RUBS":
                    return "Рубли";
                case "KOPS":
                    return "Копейки";
                default:
                    return le.Text;
            }
        }

        /// <summary>
        /// A 15x15 solid yellow square, shown for an image element that has no path set.
        /// </summary>
        private Image GetDefImage()
        {
            Bitmap b = new Bitmap(15, 15);
            Graphics g = Graphics.FromImage(b);
            g.FillRectangle(Brushes.Yellow, 0, 0, 15, 15);
            g.Dispose();
            return b;
        }

        /// <summary>
        /// The same yellow square with a red cross, shown when the image path does not exist or
        /// cannot be loaded.
        /// </summary>
        private Image GetErrorImage()
        {
            Bitmap b = new Bitmap(15, 15);
            Graphics g = Graphics.FromImage(b);
            g.FillRectangle(Brushes.Yellow, 0, 0, 15, 15);
            g.DrawLine(Pens.Red, 0, 0, 15, 15);
            g.DrawLine(Pens.Red, 0, 15, 15, 0);
            g.Dispose();
            return b;
        }

        /// <summary>
        /// Maps every designer control, sections and their children alike, to its property model.
        /// Handlers index it directly, so a control missing from the map makes them throw. Entries
        /// are added only in PlaceSpaceElement and removed all at once in ClearAll.
        /// </summary>
        private Dictionary<Control, SpaceElement> spaceElements = new Dictionary<Control, SpaceElement>();
        /// <summary>
        /// Movers and Resizers hold the drag and resize helpers of sections only, so that table
        /// cells can later have theirs disposed.
        /// </summary>
        private Dictionary<Control, ControlMover> Movers = new Dictionary<Control, ControlMover>();
        private Dictionary<Control, ControlResizer> Resizers = new Dictionary<Control, ControlResizer>();
        /// <summary>
        /// Sections picked with Ctrl+click in table mode. MakeSelection keeps at most two, and
        /// Unite reads exactly the first two.
        /// </summary>
        private List<Panel> SelectedSections = new List<Panel>();
        /// <summary>
        /// Baseline XML for IsModified. It is set to the loaded text in FromXml and to the saved
        /// text in Save and SaveAs, and ClearAll empties it.
        /// </summary>
        private string xmlForCompare = string.Empty;

        public TemplateDesignerControl()
        {
            InitializeComponent();
            this._encoding = Encoding.GetEncoding(1251);
        }

        /// <summary>
        /// Creates a white drop-target panel tagged as a section, with drag, paint and click
        /// handlers plus a mover and a resizer. Size and position are set before the Resize handler
        /// is attached, because that handler looks the panel up in spaceElements, and the panel is
        /// registered there only after this method returns.
        /// </summary>
        private Panel CreateSection(int x, int y, int w, int h)
        {
            Panel label = new Panel();
            label.Left = x;
            label.Top = y;
            label.Width = w;
            label.Height = h;
            label.BackColor = Color.White;
            label.AllowDrop = true;
            label.Paint += new PaintEventHandler(p_Paint);
            label.DragOver += new DragEventHandler(SpacePanel_DragOver);
            label.DragDrop += new DragEventHandler(SpacePanel_DragDrop);
            label.MouseDown += new MouseEventHandler(Control_MouseDown);
            // Any later resize, including those made by Unite and CreateTable, reselects the
            // section and re-lays out its children to fit the new size.
            label.Resize += new EventHandler((object sender, EventArgs e) =>
            {
                Select(sender as Control);
                PlaceSpaceElement(sender as Panel);
                SpacePanel.Refresh();
            });

            ControlResizer rsz = new ControlResizer(label, 20, 20);
            rsz.AfterResize += new EventHandler((object sender, EventArgs args) =>
            {
                Select(sender as Control);
                PlaceSpaceElement(sender as Panel);
            });
            
            ControlMover m = new ControlMover(label);
            m.AfterMoving += new EventHandler((object sender, EventArgs args) =>
                {
                    Select(sender as Control);//Чтобы узлы и курсоры размножались за контролом при его перетаскивнии
                }
                );
            // Stored per section so that CreateTable and FromXmlDocument can dispose these helpers
            // and freeze table cells in place.
            Movers[label] = m;
            Resizers[label] = rsz;
            label.Tag = "ID_CONTAINER";
            return label;
        }

        /// <summary>
        /// Subscribed in PlaceSpaceElement to a section model's TextPropertyChanged; the sender is
        /// treated as the section panel, and its children are re-laid out.
        /// </summary>
        private void TextPropertyChanged(object sender, EventArgs e)
        {
            PlaceSpaceElement(sender as Panel);
        }

        /// <summary>
        /// Runs when an image model's Path changes. It reloads the picture from the new path and
        /// re-lays out the parent section, whose row width depends on the image size.
        /// </summary>
        private void PathChanged(object sender, EventArgs e)
        {
            string path = (spaceElements[(Control)sender] as SpaceImageElement).Path;
            (sender as PictureBox).Image = GetImageFromPath(path);
            PlaceSpaceElement((sender as PictureBox).Parent as Panel);
        }

        /// <summary>
        /// Never throws for a bad file: an empty path gives the default square, and a missing file
        /// or a load error gives the error image. Only a lowercase ".ico" extension is read through
        /// Icon; every other extension goes to Image.FromFile.
        /// </summary>
        Image GetImageFromPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return GetDefImage();
            if (!File.Exists(path))
                return GetErrorImage();
            try
            {
                if (Path.GetExtension(path) == ".ico")
                {
                    Icon img = new Icon(path);
                    return img.ToBitmap();
                }
                else
                {
                    return Image.FromFile(path);
                }
            }
            catch (Exception)
            {
                return GetErrorImage();
            }
        }

        /// <summary>
        /// Builds the bare control for an element id. Its Tag carries the id (sections get theirs
        /// in CreateSection), and PlaceSpaceElement then registers the model.
        /// </summary>
        private Control CreateControl(LabelElement le)
        {
            switch (le.Name)
            {
                case "ID_CONTAINER":
                    {
                        Panel label = CreateSection(0, 0, 80, 30);
                        return label;
                    }
                case "IMAGE":
                    {
                        PictureBox pb = new PictureBox();
                        pb.Width = 15;
                        pb.Height = 15;
                        pb.Image = GetDefImage();
                        pb.Tag = le.Name;
                        // AutoSize makes the picture box take the loaded image's size, which
                        // PlaceSpaceElement then uses for positioning.
                        pb.SizeMode = PictureBoxSizeMode.AutoSize;
                        pb.MouseDown += new MouseEventHandler(Control_MouseDown);
                        pb.DoubleClick += new EventHandler(pb_DoubleClick);
                        return pb;
                    }
                default:
                    {
                        Label lbl = new Label();
                        lbl.AutoSize = true;
                        lbl.MouseDown += new MouseEventHandler(Control_MouseDown);
                        // Text controls get a mover, but after every move the parent section is
                        // re-laid out, which puts the control back at its computed position.
                        ControlMover m = new ControlMover(lbl);
                        m.AfterMoving += new EventHandler(            (sender, args) =>
                            {
                                PlaceSpaceElement((sender as Control).Parent as Panel);
                            }
                        );
                        lbl.Tag = le.Name;
                        return lbl;
                    }
            }
        }

        /// <summary>
        /// A null control clears the property grid. Otherwise the grid shows the control's model if
        /// it is registered, and stays as it was if it is not.
        /// </summary>
        private void Select(Control ctrl)
        {
            if (ctrl == null)
            {
                pGrid.SelectedObject = null;
                return;
            }
            UpdateInfo(ctrl);
        }

        private void UpdateInfo(Control ctrl)
        {
            if (spaceElements.ContainsKey(ctrl))
                pGrid.SelectedObject = spaceElements[ctrl];
        }

        /// <summary>
        /// Lays out all children of a section in one row: each gets the section's font, is centred
        /// vertically, and is placed left to right by the section's alignment. For example, a
        /// 100-pixel section with children 20 and 30 wide (w = 50) starts the row at 25 for Center,
        /// 1 for Left and 100 - 50 - 1 = 49 for Right. The panel must be a registered section,
        /// because its model is looked up first.
        /// </summary>
        private void PlaceSpaceElement(Panel ParentPanel)
        {

            SpaceContainerElement el = spaceElements[ParentPanel] as SpaceContainerElement;
            Control[] lbls = CreateTextLabels(ParentPanel);
            int w = 0;
            foreach (Control lbl in lbls)
            {
                lbl.Parent = ParentPanel;
                // The font is applied before heights and widths are read, so that auto-sized
                // labels report their size in the section's font.
                lbl.Font = el.Font;
                // Uses integer division: a 30-high section and a 13-high label give 15 - 6 = 9.
                lbl.Top = ParentPanel.Height / 2 - lbl.Height / 2;
                w += lbl.Width;
            }
            switch (el.Alignment)
            {
                case SpaceContainerElement.AlignmentEnum.Center:
                    {
                        int last = ParentPanel.Width / 2 - w / 2;
                        foreach (Control lbl in lbls)
                        {
                            lbl.Left = last;
                            last += lbl.Width;
                        }
                    }
                    break;
                case SpaceContainerElement.AlignmentEnum.Left:
                    {
                        int last = 1;
                        foreach (Control lbl in lbls)
                        {
                            lbl.Left = last;
                            last += lbl.Width;
                        }
                    }
                    break;
                case SpaceContainerElement.AlignmentEnum.Right:
                    {
                        int last = ParentPanel.Width - w - 1;
                        foreach (Control lbl in lbls)
                        {
                            lbl.Left = last;
                            last += lbl.Width;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns every child whose Tag is a string, which covers every child the designer
        /// created, in Controls order.
        /// </summary>
        private Control[] CreateTextLabels(Panel ParentPanel)
        {
            return GetSpaceElements(ParentPanel);
        }

        private Control[] GetSpaceElements(Panel panel)
        {
            List<Control> res = new List<Control>();

            foreach (Control ctrl in panel.Controls)
            {
                if (ctrl.Tag is string)
                    res.Add(ctrl);
            }

            return res.ToArray();
        }

        /// <summary>
        /// Only string values on Label controls are applied; any other combination leaves the
        /// control as it was created.
        /// </summary>
        private void SetValue(Control ctrl, object value)
        {
            if (value is string && ctrl is Label)
                (ctrl as Label).Text = value.ToString();
        }

        /// <summary>
        /// Creates a control for the element, registers its model in spaceElements according to the
        /// Tag, parents it to ParentPanel and positions it. Sections are placed at X, Y and
        /// selected. Any other element ignores X and Y, because its parent section is re-laid out.
        /// For LABEL, ParentPanel must already be a registered section, since its template supplies
        /// the initial text.
        /// </summary>
        private Control PlaceSpaceElement(Panel ParentPanel, LabelElement le, int X, int Y)
        {
            Control ctrl = CreateControl(le);
            object val = GetDefaultValue(le);
            SetValue(ctrl, val);
            ctrl.MouseClick += new MouseEventHandler(ctrl_Click);
            // The Tag decides the model type. Anything without a dedicated branch, such as the
            // attribute-defined fields, gets a plain SpaceElement, which Control_MouseDown handles
            // by selecting the parent section.
            if (!spaceElements.ContainsKey(ctrl))
                if (ctrl.Tag.ToString() == "ID_CONTAINER")
                {
                    spaceElements[ctrl] = new SpaceContainerElement(ctrl);
                    (spaceElements[ctrl] as SpaceContainerElement).TextPropertyChanged += new EventHandler(TextPropertyChanged);
                }
                else if (IsDateElement(ctrl.Tag.ToString()))
                    spaceElements[ctrl] = new SpaceDateElement(ctrl);
                else if (ctrl.Tag.ToString() == "IMAGE")
                {
                    spaceElements[ctrl] = new SpaceImageElement(ctrl);
                    (spaceElements[ctrl] as SpaceImageElement).PathChanged += new EventHandler(PathChanged);
                }
                else if (ctrl.Tag.ToString() == "LABEL")
                {
                    spaceElements[ctrl] = new SpaceLabelElement(ctrl);
                    (spaceElements[ctrl] as SpaceLabelElement).TextChanged += new SpaceLabelElement.TextChangedHandler(FormatTextChanged);
                    // The LABEL's initial text is the section template, or a prompt when the
                    // template is empty.
                    string txt = (spaceElements[ParentPanel] as SpaceContainerElement).TextTemplate;
                    (ctrl as Label).Text = string.IsNullOrEmpty(txt) ? "Введите текст" : txt;
                }
                else if (ctrl.Tag.ToString() == "BARCODE")
                {
                    spaceElements[ctrl] = new SpaceBarcodeElement(ctrl);
                    (spaceElements[ctrl] as SpaceBarcodeElement).ViewChanged += new SpaceBarcodeElement.ViewChangedHandler(BarcodeViewChanged);
                }
                else if (ctrl.Tag.ToString() == "GOODS_CODE")
                {
                    spaceElements[ctrl] = new SpaceQRElement(ctrl);
                }
                else if (ctrl.Tag.ToString() == "KIZ_BARCODE")
                {
                    spaceElements[ctrl] = new SpaceDataMatrixElement(ctrl);
                }
                else if(ctrl.Tag.ToString() == "IS_KIZ")
                {
                    // New yes/no elements start with default display texts; FromXml overwrites
                    // them when the file provides both values.
                    spaceElements[ctrl] = new SpaceIsKizElement(ctrl) { NoValue = "Нет", YesValue = "Да" };
                }
                else
                    spaceElements[ctrl] = new SpaceElement(ctrl);

            // The model's name is the element id, which ToXml writes into the Properties list.
            spaceElements[ctrl].Name = le.Name;

            ctrl.Parent = ParentPanel;
            if (le.IsContainer)
            {
                ctrl.Left = X;
                ctrl.Top = Y;
            }
            else
                PlaceSpaceElement(ParentPanel);
            // Only sections are selected here; for other elements the caller decides what to
            // select.
            if (le.IsContainer)
                Select(ctrl);
            return ctrl;
        }

        /// <summary>
        /// Removes the highlight from one panel and drops it from the selection; for a panel that
        /// is not selected, this only resets its colour.
        /// </summary>
        private void RemoveSelection(Panel panel)
        {
            panel.BackColor = Color.White;
            SelectedSections.Remove(panel);
        }

        /// <summary>
        /// Resets the colour of every child of SpacePanel, all of which are section panels, then
        /// empties the selection.
        /// </summary>
        private void RemoveSelection()
        {
            foreach (Control ctrl in SpacePanel.Controls)
                RemoveSelection(ctrl as Panel);
            SelectedSections.Clear();
        }

        /// <summary>
        /// Merges the two selected sections into whichever comes first by position. If both have
        /// the same Top they are side by side, and the left one absorbs the right one's width:
        /// 100-wide sections at Left 0 and 100 become one 200-wide section at 0. Otherwise the
        /// upper one absorbs the lower one's height. MakeSelection only admits a pair that is
        /// adjacent and equal along the shared edge, so the result is a rectangle.
        /// </summary>
        private void Unite()
        {
            Panel panel1 = SelectedSections[0];
            Panel panel2 = SelectedSections[1];

            //По горизонтали
            if (panel1.Top == panel2.Top)
            {
                //Левее должен быть первый
                if (panel1.Left > panel2.Left)
                {
                    Panel panel = panel1;
                    panel1 = panel2;
                    panel2 = panel;
                }
                panel1.Width += panel2.Width;
            }
            else//По вертикали
            {
                //Ниже должен быть второй
                if (panel1.Top > panel2.Top)
                {
                    Panel panel = panel1;
                    panel1 = panel2;
                    panel2 = panel;
                }
                panel1.Height += panel2.Height;
            }
            // The absorbed panel is disposed, which removes it from SpacePanel. Growing panel1 has
            // already fired its Resize handler, which reselects it and re-lays out its contents.
            panel2.Dispose();
            panel1.Invalidate();
            RemoveSelection();
        }

        /// <summary>
        /// Clicking a control whose model has a dedicated type selects that control. A plain
        /// SpaceElement field selects its parent section instead, so the grid shows the section's
        /// model.
        /// </summary>
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            SpaceElement element = spaceElements[sender as Control];
            if (element is SpaceDateElement || element is SpaceImageElement || element is SpaceContainerElement
                || element is SpaceLabelElement || element is SpaceBarcodeElement || element is SpaceQRElement
                || element is SpaceDataMatrixElement || element is SpaceIsKizElement)
            {
                Select(sender as Control);
                return;
            }
            Select((sender as Control).Parent);
        }

        /// <summary>
        /// Draws the section outline according to its model's Border: grey dashed or black solid.
        /// The catch also covers the case where neither style matches and no pen is chosen, which
        /// leaves the section without an outline.
        /// </summary>
        void p_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Panel p = sender as Panel;
                Pen pen = null;
                if ((spaceElements[p] as SpaceContainerElement).Border == SpaceContainerElement.BorderStyleEnum.Dashed)
                {
                    pen = new Pen(Color.Gray);
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                }
                if ((spaceElements[p] as SpaceContainerElement).Border == SpaceContainerElement.BorderStyleEnum.Solid)
                {
                    pen = new Pen(Color.Black);
                }
                e.Graphics.DrawLines(pen, new Point[] { new Point(0, 0), new Point(p.Width - 1, 0), new Point(p.Width - 1, p.Height - 1), new Point(0, p.Height - 1), new Point(0, 0) });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Double-clicking an image lets the user pick a file. Setting Path raises PathChanged,
        /// which reloads the picture and re-lays out the section.
        /// </summary>
        void pb_DoubleClick(object sender, EventArgs e)
        {
            if (openFileDialog2.ShowDialog() == DialogResult.OK)
                (spaceElements[sender as Control] as SpaceImageElement).Path = openFileDialog2.FileName;
        }

        /// <summary>
        /// Builds the right-click menu. On a selected table section, it offers only a merge item,
        /// and only while exactly two sections are selected; otherwise that menu is shown empty. On
        /// anything that is not selected, it offers deletion.
        /// </summary>
        void ctrl_Click(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                if (SelectedSections.Contains(sender as Panel))
                {
                    if (SelectedSections.Count == 2)
                    {
                        menu.Items.Add("Объединить");
                        menu.Items[menu.Items.Count - 1].Tag = sender;
                        menu.Items[menu.Items.Count - 1].Click += (EventHandler)
                            ((s, ea) =>
                            {
                                Unite();
                            }
                            );
                    }
                }
                else
                {
                    menu.Items.Add("Удалить");
                    menu.Items[menu.Items.Count - 1].Tag = sender;
                    menu.Items[menu.Items.Count - 1].Click += (EventHandler)
                        ((s, ea) =>
                        {
                            // The menu item's Tag carries the clicked control, captured when the
                            // menu was built.
                            Control element = (s as ToolStripDropDownItem).Tag as Control;
                            // Removing a free-text LABEL empties the section template, because the
                            // label's text is that template.
                            if (element.Tag.ToString() == "LABEL")
                            {
                                SpaceContainerElement container = spaceElements[element.Parent] as SpaceContainerElement;
                                container.TextTemplate = string.Empty;
                            }
                            if (element.Tag.ToString() != "ID_CONTAINER" && !(element is Panel))
                            {
                                SpaceContainerElement container = spaceElements[element.Parent] as SpaceContainerElement;
                                // Counts the section's data fields, the deleted one included,
                                // before disposing it. If it was the only one, the template is
                                // reset: one field gives a count of 1, and "{0}" is cleared.
                                List<Control> l = new List<Control>();
                                foreach (Control ctrl in element.Parent.Controls)
                                {
                                    if (ctrl.Tag != null && ctrl.Tag.ToString() != "LABEL" && ctrl.Tag.ToString() != "text")
                                        l.Add(ctrl);
                                }
                                element.Dispose();
                                if(l.Count == 1)
                                    container.TextTemplate = string.Empty;
                            }
                            else
                                element.Dispose();
                            Select(null);
                        }
                        );
                }
                menu.Show(sender as Control, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Only the Control modifier on its own, without Shift or Alt, toggles table selection on a
        /// cell.
        /// </summary>
        void tableControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
                MakeSelection(sender as Panel);
        }

        /// <summary>
        /// Raised by a LABEL model when its text is edited. The text becomes the section template
        /// verbatim, the label shows it (or the prompt when it is empty), and the section is
        /// re-laid out for the new width.
        /// </summary>
        private void FormatTextChanged(object sender, LabelEventArgs e)
        {
            string txt = e.Text;
            SpaceContainerElement sel = spaceElements[(sender as Control).Parent] as SpaceContainerElement;
            sel.TextTemplate = txt;
            if (string.IsNullOrEmpty(txt))
                txt = "Введите текст";
            (sender as Label).Text = txt;
            PlaceSpaceElement((sender as Label).Parent as Panel);
        }

        /// <summary>
        /// A barcode in image view must be alone in its section. If the section holds more than one
        /// element, the user is warned and the view is set back to Num.
        /// </summary>
        private void BarcodeViewChanged(object sender, BarcodeEventArgs e)
        {
            SpaceBarcodeElement.BarcodeViewEnum view = e.View;
            SpaceElement sel = spaceElements[(sender as Control).Parent];
            List<Control> elements = new List<Control>();
            elements.AddRange(GetElementControls((sender as Control).Parent as Panel));
            if (elements.Count > 1 && (spaceElements[sender as Control] as SpaceBarcodeElement).View == SpaceBarcodeElement.BarcodeViewEnum.Img)
            {
                MessageBox.Show("В секции помимо элемента Штрих-код с представлением \"Изображение\" не может находиться других элементов", "Внимание!!!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                (spaceElements[sender as Control] as SpaceBarcodeElement).View = SpaceBarcodeElement.BarcodeViewEnum.Num;
            }
        }

        /// <summary>
        /// Keeps only the characters for which Char.IsDigit is true: "12a3" gives "123".
        /// </summary>
        private string GetOnlyDigits(string Text)
        {
            string res = "";
            for (int i = 0; i < Text.Length; i++)
                if (Char.IsDigit(Text[i]))
                    res += Text[i];
            return res;
        }

        /// <summary>
        /// Accepts text made only of digits that is not exactly "0": "20" passes, while "0" and
        /// "2.5" fail.
        /// </summary>
        private bool IsRightSizeValue(string text)
        {
            if (GetOnlyDigits(text) == "0") return false;
            if (GetOnlyDigits(text) == text)
                return true;
            return false;
        }

        /// <summary>
        /// Scales the preview to the given width:height ratio, with the longer side at 300 pixels,
        /// then centres it in its parent. For example, 30 by 20 gives 300 by Convert.ToInt32(20 *
        /// 300 / 30) = 200, and 20 by 30 gives 200 by 300.
        /// </summary>
        private void SetSizeToSpace(int Width, int Height)
        {
            if (Width >= Height)
            {
                SpacePanel.Width = 300;
                SpacePanel.Height = Convert.ToInt32(Height * 300d / Width);
            }
            else
            {
                SpacePanel.Height = 300;
                SpacePanel.Width = Convert.ToInt32(Width * 300d / Height);
            }
            SpacePanel.Left = SpacePanel.Parent.Width / 2 - SpacePanel.Width / 2;
            SpacePanel.Top = SpacePanel.Parent.Height / 2 - SpacePanel.Height / 2;
        }

        /// <summary>
        /// Shared by both size boxes. A valid value turns the sender black and resizes the preview
        /// from both boxes; an invalid one turns it red and leaves the preview unchanged.
        /// </summary>
        private void tbWidth_TextChanged(object sender, EventArgs e)
        {
            string sizeText = (sender as TextBox).Text;
            if (IsRightSizeValue(sizeText))
            {
                (sender as TextBox).ForeColor = Color.Black;
                SetSizeToSpace(Convert.ToInt32(tbWidth.Text), Convert.ToInt32(tbHeight.Text));
            }
            else
                (sender as TextBox).ForeColor = Color.Red;
        }

        /// <summary>
        /// Drops a toolbox element, converting the drop point to the sender's client coordinates.
        /// After a non-section element is added, the section's template is normalised and the
        /// section is selected.
        /// </summary>
        private void SpacePanel_DragDrop(object sender, DragEventArgs e)
        {
            LabelElement le = e.Data.GetData(typeof(LabelElement)) as LabelElement;
            // Drags that do not carry a LabelElement are ignored.
            if (le == null)
                return;
            Point p = (sender as Panel).PointToClient(new Point(e.X, e.Y));

            // A non-section element dropped straight onto SpacePanel first gets a new section at
            // the drop point and goes inside it. Sections dropped on SpacePanel, and any drop onto
            // a section, take the else branch.
            if (!le.IsContainer && ((sender as Panel) == SpacePanel))
            {
                LabelElement s = new LabelElement()
                {
                    Name = "ID_CONTAINER"
                };
                // The element is passed an offset point, but as a non-section element its
                // coordinates are ignored, and the new section lays it out.
                Control def1 = PlaceSpaceElement(sender as Panel, s, p.X, p.Y);
                PlaceSpaceElement(def1 as Panel, le, p.X + 1, p.Y + 1);
                if (!le.IsContainer)
                {
                    SpaceContainerElement sel = spaceElements[def1] as SpaceContainerElement;
                    NormolyzeTemplateText(def1 as Panel);
                    Select(def1);
                }
            }
            else
            {
                // Here the sender is either SpacePanel receiving a section, or a section receiving
                // an element that DragOver has already allowed.
                PlaceSpaceElement(sender as Panel, le, p.X, p.Y);
                if (!le.IsContainer)
                {
                    SpaceContainerElement sel = spaceElements[sender as Control] as SpaceContainerElement;
                    NormolyzeTemplateText(sender as Panel);
                    Select(sender as Control);
                }
            }
        }

        /// <summary>
        /// Decides whether a drop is allowed. SpacePanel accepts everything, and a section never
        /// gets Copy for another section. For other elements, the handler counts the section's
        /// exclusive children (images, labels, and barcodes in image view), and any such child
        /// blocks the drop. When there are none, LABEL, IMAGE and BARCODE are allowed only into a
        /// section with no tagged children, while other fields are allowed without that limit.
        /// </summary>
        private void SpacePanel_DragOver(object sender, DragEventArgs e)
        {
            LabelElement le = e.Data.GetData(typeof(LabelElement)) as LabelElement;
            if (le == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if ((sender as Control) == SpacePanel) e.Effect = DragDropEffects.Copy;
            if ((sender as Control) != SpacePanel)
            {
                List<Control> elements = new List<Control>();
                elements.AddRange(GetElementControls(sender as Panel));
                if (le.Name != "ID_CONTAINER")
                {
                    int Count = 0;
                    foreach (Control elc in elements)
                    {
                        if (elc.Tag != null)
                            if (spaceElements[elc] is SpaceImageElement || spaceElements[elc] is SpaceLabelElement || (spaceElements[elc] is SpaceBarcodeElement && (spaceElements[elc] as SpaceBarcodeElement).View == SpaceBarcodeElement.BarcodeViewEnum.Img))
                                Count++;
                    }
                    if (Count == 0)
                    {
                        if (le.Name == "LABEL" || le.Name == "IMAGE" || le.Name == "BARCODE")
                        {
                            foreach (Control ctr in (sender as Control).Controls)
                            {
                                if (ctr.Tag != null)
                                    Count++;
                            }
                            if (Count == 0)
                                e.Effect = DragDropEffects.Copy;
                        }
                        else
                            e.Effect = DragDropEffects.Copy;
                    }
                }
            }
            else
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// A right-click on SpacePanel offers table creation; the dialog's column and row counts
        /// are passed to CreateTable.
        /// </summary>
        void SpacePanel_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add("Создать таблицу");
                menu.Items[menu.Items.Count - 1].Tag = sender;
                menu.Items[menu.Items.Count - 1].Click += (EventHandler)
                    ((s, ea) =>
                    {
                        CreateTableForm tableform = new CreateTableForm();
                        if (tableform.ShowDialog() == DialogResult.OK)
                        {
                            int colsCount = tableform.ColsCount;
                            int rowsCount = tableform.RowsCount;
                            CreateTable(colsCount, rowsCount);
                        }
                    }
                    );
                menu.Show(sender as Control, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Clicking empty preview space clears the property grid.
        /// </summary>
        void SpacePanel_MouseDown(object sender, MouseEventArgs e)
        {
            Select(null);
        }

        /// <summary>
        /// Works like GetSpaceElements but leaves out children tagged "text" in any letter case. It
        /// is used for the element counts and for the Properties written to XML.
        /// </summary>
        private Control[] GetElementControls(Panel panel)
        {
            List<Control> res = new List<Control>();

            foreach (Control ctrl in panel.Controls)
            {
                if (ctrl.Tag is string && ctrl.Tag.ToString().ToLower() != "text")
                    res.Add(ctrl);
            }

            return res.ToArray();
        }

        /// <summary>
        /// Returns true when the panels touch along a side with at most one pixel of overlap: the
        /// same Left with one panel's bottom no lower than the other's top plus 1, or the same Top
        /// with the matching right and left edges. For example, A at Top 0 with Height 50 and B at
        /// Top 50 share Left, and 0 + 50 &lt;= 50 + 1, so they are near.
        /// </summary>
        private bool IsNearPanels(Panel p1, Panel p2)
        {
            //По вертикали
            if (p1.Left == p2.Left)
            {
                if (p1.Top < p2.Top
                    && p1.Top + p1.Height <= p2.Top + 1)
                    return true;
                if (p1.Top > p2.Top
                    && p2.Top + p2.Height <= p1.Top + 1)
                    return true;
            }
            //По горизонтали
            if (p1.Top == p2.Top)
            {
                if (p1.Left < p2.Left
                    && p1.Left + p1.Width <= p2.Left + 1)
                    return true;
                if (p1.Left > p2.Left
                    && p2.Left + p2.Width <= p1.Left + 1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The same Left requires equal widths; otherwise the same Top requires equal heights. This
        /// ensures that merging two near panels leaves a rectangle.
        /// </summary>
        private bool IsLegalSelection(Panel p1, Panel p2)
        {
            //По вертикали
            if (p1.Left == p2.Left)
                return p1.Width == p2.Width;
            else//По горизонтали
                if (p1.Top == p2.Top)
                    return p1.Height == p2.Height;
            return false;
        }

        /// <summary>
        /// Handles Ctrl+click selection of table cells. Clicking a selected cell deselects it. A
        /// third pick, or a cell with children, is ignored. The first pick is always accepted, and
        /// the second only if it is near the first and matches its size. Selected cells turn blue.
        /// </summary>
        private void MakeSelection(Panel panel)
        {
            if (SelectedSections.Contains(panel))
            {
                RemoveSelection(panel);
                return;
            }

            if (SelectedSections.Count == 2)
                return;
            if (panel.Controls.Count > 0)
                return;

            if (SelectedSections.Count == 0)
            {
                SelectedSections.Add(panel);
                panel.BackColor = Color.Blue;
                return;
            }
            if (SelectedSections.Count == 1 && IsNearPanels(SelectedSections[0], panel)
                && IsLegalSelection(SelectedSections[0], panel))
            {
                SelectedSections.Add(panel);
                panel.BackColor = Color.Blue;
                return;
            }
        }

        /// <summary>
        /// Resets the designer. Children are copied to a list first, because disposing each one
        /// removes it from SpacePanel.Controls during enumeration. The method also empties the
        /// baseline, the table flag, the model map and the grid.
        /// </summary>
        private void ClearAll()
        {
            List<Control> l = new List<Control>();
            xmlForCompare = string.Empty;
            bStel = false;
            foreach (Control ctrl in SpacePanel.Controls)
                l.Add(ctrl);
            foreach (Control ctrl in l)
                ctrl.Dispose();
            spaceElements.Clear();
            Select(null);
        }

        /// <summary>
        /// Rebuilds the full element list on every call and returns the first entry with this id,
        /// or null; ids are compared case-sensitively.
        /// </summary>
        LabelElement GetLabelElementById(string ID)
        {
            foreach (LabelElement le in GetElementList())
                if (le != null && le.Name == ID)
                    return le;
            return null;

        }

        /// <summary>
        /// Treats the value as a percentage of the preview width: 25 on a 300-wide preview gives 75
        /// pixels.
        /// </summary>
        private int ToPixelsX(int persent)
        {
            return Convert.ToInt32((Convert.ToDouble(persent) * SpacePanel.Width) / 100.0);
        }

        /// <summary>
        /// Does the same for the height: 50 on a 200-high preview gives 100.
        /// </summary>
        private int ToPixelsY(int persent)
        {
            return Convert.ToInt32((Convert.ToDouble(persent) * SpacePanel.Height) / 100.0);
        }

        private double ToDouble(string s)
        {
            double d;
            if (double.TryParse(s, out d))
                return d;

            s = s.Replace(",", ".");
            if (double.TryParse(s, out d))
                return d;

            s = s.Replace(".", ",");
            return Convert.ToDouble(s);
        }

        private bool IsDateElement(string id)
        {
            return false;
        }

        /// <summary>
        /// Fills the preview with a cols-by-rows grid of solid-bordered sections and switches to
        /// table mode (bStel). Cell sizes are truncated, and the last column and row take the
        /// remainder: a width of 300 with 7 columns gives 42-pixel cells and a last column of 300 -
        /// 42 * 6 = 48. Cells lose their mover and resizer and get Ctrl+click selection for merging
        /// instead.
        /// </summary>
        private void CreateTable(int cols, int rows)
        {
            if (cols > 0 && rows > 0)
            {
                int w = (int)(Convert.ToDouble(SpacePanel.Width) / Convert.ToDouble(cols));
                int h = (int)(Convert.ToDouble(SpacePanel.Height) / Convert.ToDouble(rows));
                int lastW = SpacePanel.Width - w * (cols - 1);
                int lastH = SpacePanel.Height - h * (rows - 1);
                bStel = true;
                for (int i = 0; i < cols; i++)
                    for (int j = 0; j < rows; j++)
                    {
                        LabelElement le = LabelElement.CreateSection();
                        Control ctrl = PlaceSpaceElement(SpacePanel, le, w * i, h * j);
                        // Setting the size fires the section's Resize handler, which relies on the
                        // model that PlaceSpaceElement has just registered.
                        ctrl.Height = j + 1 == rows ? lastH : h;
                        ctrl.Width = i + 1 == cols ? lastW : w;
                        (spaceElements[ctrl] as SpaceContainerElement).Border = SpaceContainerElement.BorderStyleEnum.Solid;
                        ctrl.MouseDown += new MouseEventHandler(tableControl_MouseDown);
                        Movers[ctrl].Dispose();
                        Resizers[ctrl].Dispose();
                    }
            }
            else
            {
                string msg = (cols > 0 && rows > 0) ? "Количество строк и столбцов не может быть нулевым" : ((cols > 0) ? "Количество столбцов не может быть нулевым" : "Количество строк не может быть нулевым");
                MessageBox.Show(msg, "Внимание");
            }
        }

        #region Import, export
        /// <summary>
        /// Checks only the direct children of parentNode, by exact name.
        /// </summary>
        private bool IsNodeExists(XmlNode parentNode, string name)
        {
            foreach (XmlNode node in parentNode)
                if (node.Name == name)
                    return true;

            return false;
        }

        /// <summary>
        /// Appends one TemplateEntity for a section: geometry, border and font from its model, then
        /// a flat Properties list of strings, then Format and StringAlignment. Each element
        /// contributes its name followed by a fixed number of extra values: two for barcode type
        /// and view; one for an image path or a QR or DataMatrix flag; two for the yes and no
        /// texts. FromXml relies on these exact counts to step through the list.
        /// </summary>
        private void ToXml(XmlNode root, Panel panel)
        {
            SpaceContainerElement el = spaceElements[panel] as SpaceContainerElement;
            XmlNode EntityNode = Utils.AddNode(root, "TemplateEntity");
            Utils.AddNode(EntityNode, "X", (long)el.Left);
            Utils.AddNode(EntityNode, "Y", (long)el.Top);
            Utils.AddNode(EntityNode, "Width", (long)el.Width);
            Utils.AddNode(EntityNode, "Height", (long)el.Height);
            Utils.AddNode(EntityNode, "Border", el.Border.ToString());
            Utils.AddNode(EntityNode, "FontName", el.Font.Name);
            Utils.AddNode(EntityNode, "FontSize", (decimal)el.Font.Size);
            Utils.AddNode(EntityNode, "FontStyle", el.Font.Style.ToString());
            XmlNode properties = Utils.AddNode(EntityNode, "Properties");
            List<Control> elements = new List<Control>();
            elements.AddRange(GetElementControls(panel));
            int n = 0;
            string template = el.TextTemplate;
            foreach (Control elc in elements)
            {
                SpaceElement c = spaceElements[elc];
                Utils.AddNode(properties, "string", c.Name);
                if (c is SpaceBarcodeElement)
                {
                    SpaceBarcodeElement btmp = c as SpaceBarcodeElement;
                    // Type and view are written as enum names; FromXml compares them
                    // case-insensitively with external, noprint, img and num.
                    Utils.AddNode(properties, "string", btmp.Type.ToString());
                    Utils.AddNode(properties, "string", btmp.View.ToString());
                }
                else if (c is SpaceImageElement)
                {
                    Utils.AddNode(properties, "string", (c as SpaceImageElement).Path);
                }
                else if (c is SpaceQRElement)
                {
                    // FromXml reads this value back through Convert.ToInt16, so the text Utils
                    // writes for it has to be an integer.
                    Utils.AddNode(properties, "string", (c as SpaceQRElement).PrintAsQR);
                }
                else if (c is SpaceDataMatrixElement)
                {
                    Utils.AddNode(properties, "string", (c as SpaceDataMatrixElement).PrintAsDataMatrix);
                }
                else if (c is SpaceIsKizElement)
                {
                    var isKizElem = (c as SpaceIsKizElement);
                    Utils.AddNode(properties, "string", isKizElem.YesValue != null ? isKizElem.YesValue : string.Empty);
                    Utils.AddNode(properties, "string", isKizElem.NoValue != null ? isKizElem.NoValue : string.Empty);
                }
                if (!(c is SpaceImageElement) && !(c is SpaceLabelElement))
                    n++;
                if (c is SpaceDateElement)
                {
                    if ((c as SpaceDateElement).Format.Length > 0)
                    {
                        template = template.Replace("{" + n.ToString() + "}", "{" + n.ToString() + ":" + (c as SpaceDateElement).Format + "}");
                    }
                }
            }
            // The Format written is the section template, which for a free-text LABEL section is
            // the label text itself.
            Utils.AddNode(EntityNode, "Format", template);
            // Alignment is written as LEFT, Center or RIGHT; FromXml lowercases the value when
            // reading, so the mixed case does not matter.
            string align = "LEFT";
            if (el.Alignment == SpaceContainerElement.AlignmentEnum.Center)
                align = "Center";
            if (el.Alignment == SpaceContainerElement.AlignmentEnum.Right)
                align = "RIGHT";
            Utils.AddNode(EntityNode, "StringAlignment", align);
        }

        /// <summary>
        /// Builds the whole document. It has a Template root that carries stel="1" in table mode, a
        /// SHOW_BORDER flag taken from the checkbox, and one TemplateEntity per section panel.
        /// </summary>
        private XmlDocument ToXmlDocument()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode nd = Utils.AddNode(doc, "Template");
            if (bStel)
            {
                XmlAttribute stel = doc.CreateAttribute("stel");
                stel.Value = "1";
                nd.Attributes.Append(stel);
            }
            Utils.AddNode(nd, "SHOW_BORDER", cbBorder.Checked);
            nd = Utils.AddNode(nd, "TemplateEntities");
            foreach (Control ctrl in SpacePanel.Controls)
                if (ctrl is Panel)
                    ToXml(nd, ctrl as Panel);
            // The declaration names the control's encoding and is inserted before the root, so it
            // comes first in the output.
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", _encoding.HeaderName, null);
            doc.InsertBefore(dec, doc.DocumentElement);
            return doc;
        }

        private string ToXml(XmlDocument document)
        {
            return document.InnerXml;
        }

        /// <summary>
        /// Returns the compact XML text of the current design; IsModified hashes it, and GetXml
        /// returns it.
        /// </summary>
        private string ToXml()
        {
            XmlDocument doc = ToXmlDocument();
            return doc.InnerXml;
        }

        /// <summary>
        /// Recreates one section from a TemplateEntity. X, Y, Width and Height are read as
        /// percentages of the preview size and converted to pixels after the section is created.
        /// Then border, font and alignment are applied, and each property, in order, adds a child
        /// element and consumes that element's extra values.
        /// </summary>
        private void FromXml(XmlNode node)
        {
            if (node is XmlComment)
                return;
            // Any BORDER property causes the whole entity to be skipped; the scan stops at the
            // first match.
            foreach (XmlNode txt in node["Properties"].ChildNodes)
                if (txt.InnerText == "BORDER")
                    return;

            int x = Convert.ToInt32(Utils.GetString(node, "X"));
            int y = Convert.ToInt32(Utils.GetString(node, "Y"));
            int w = Convert.ToInt32(Utils.GetString(node, "Width"));
            int h = Convert.ToInt32(Utils.GetString(node, "Height"));

            LabelElement el = GetLabelElementById("ID_CONTAINER");
            // The section is created at the raw X and Y, then moved and sized in pixels. The size
            // changes fire its Resize handler, which can find the model because it is already
            // registered.
            Control ctrl = PlaceSpaceElement(SpacePanel, el, x, y);
            ctrl.Left = ToPixelsX(x);
            ctrl.Top = ToPixelsY(y);
            ctrl.Width = ToPixelsX(w);
            ctrl.Height = ToPixelsY(h);

            (spaceElements[ctrl] as SpaceContainerElement).TextTemplate = Utils.GetString(node, "Format");
            if (IsNodeExists(node, "Border"))
                (spaceElements[ctrl] as SpaceContainerElement).Border =
                    (SpaceContainerElement.BorderStyleEnum)Enum.Parse(typeof(SpaceContainerElement.BorderStyleEnum), Utils.GetString(node, "Border"));

            string fontName = Utils.GetString(node, "FontName");
            string fontStyle = Utils.GetString(node, "FontStyle");
            FontStyle fs;
            try
            {
                // If the style text is empty or not a FontStyle name, the exception is caught and
                // Regular is used. Comma-separated styles such as "Bold, Italic", as
                // FontStyle.ToString writes them, parse as flags.
                fontStyle = fontStyle.Substring(0, 1) + fontStyle.Substring(1, fontStyle.Length - 1);
                fs = (FontStyle)Enum.Parse(typeof(FontStyle), fontStyle);
            }
            catch
            {
                fs = FontStyle.Regular;
            }

            string fontSize = Utils.GetString(node, "FontSize");
            double dfontSize = ToDouble(fontSize);
            float sizeOfNumbers = (float)dfontSize;

            (spaceElements[ctrl] as SpaceContainerElement).Font = new System.Drawing.Font(fontName, sizeOfNumbers, fs);

            // Accepts both left/right/center and near/far; any other value keeps the section's
            // default alignment.
            switch (Utils.GetString(node, "StringAlignment").ToLower())
            {
                case "left":
                case "near":
                    (spaceElements[ctrl] as SpaceContainerElement).Alignment = SpaceContainerElement.AlignmentEnum.Left;
                    break;
                case "right":
                case "far":
                    (spaceElements[ctrl] as SpaceContainerElement).Alignment = SpaceContainerElement.AlignmentEnum.Right;
                    break;
                case "center":
                    (spaceElements[ctrl] as SpaceContainerElement).Alignment = SpaceContainerElement.AlignmentEnum.Center;
                    break;
            }

            List<string> properties = new List<string>();
            // Comment nodes are skipped so that they do not shift the position-based reading
            // below.
            foreach (XmlNode prOp in node["Properties"].ChildNodes)
            {
                string s = prOp.InnerText;
                if (prOp is XmlComment)
                    continue;
                properties.Add(s);
            }
            // An entity with no properties ends here as an empty section; otherwise the template
            // is set again before children are added.
            if (properties.Count == 0)
                return;
            (spaceElements[ctrl] as SpaceContainerElement).TextTemplate = Utils.GetString(node, "Format");
            int elementCount = 0;
            int labelElementCount = 0;
            // Walks the property strings by position. Each case advances i past the values it
            // consumed, and the loop's own increment moves on to the next name. For example,
            // ["BARCODE", "External", "Img", "GOODS_NAME"] reads a barcode with type External and
            // view Img at i = 0, leaves i at 2, and continues with GOODS_NAME at i = 3.
            for (int i = 0; i < properties.Count; i++)
            {
                string prop = properties[i].Trim().ToUpper();
                LabelElement tmp = new LabelElement();
                switch (prop)
                {
                    case "IMAGE":
                        {
                            tmp = GetLabelElementById(properties[i]);
                            Control ctrlimg = new Control();
                            if (tmp != null)
                            {
                                ctrlimg = PlaceSpaceElement(ctrl as Panel, tmp, 0, 0);
                            }
                            else
                                MessageBox.Show(string.Format("Аттрибут '{0}' не будет обработан!", properties[i]), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            (spaceElements[ctrlimg] as SpaceImageElement).Path = properties.Count >= i + 2 ? properties[i + 1] : "";
                            i++;
                        }
                        break;
                    case "BARCODE":
                        tmp = GetLabelElementById(properties[i]);
                        Control barCode = new Control();
                        if (tmp != null)
                            barCode = PlaceSpaceElement(ctrl as Panel, tmp, 0, 0);
                        else
                            MessageBox.Show(string.Format("Аттрибут '{0}' не будет обработан!", properties[i]), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Missing or unknown values fall back to defaults: type Internal for
                        // anything other than external or noprint, and view Img for anything other
                        // than num.
                        string type = properties.Count >= i + 2 ? properties[i + 1] : "";
                        switch (type.ToLower())
                        {
                            case "external":
                                (spaceElements[barCode] as SpaceBarcodeElement).Type = SpaceBarcodeElement.BarcodeTypeEnum.External;
                                break;
                            case "noprint":
                                (spaceElements[barCode] as SpaceBarcodeElement).Type = SpaceBarcodeElement.BarcodeTypeEnum.NoPrint;
                                break;
                            default:
                                (spaceElements[barCode] as SpaceBarcodeElement).Type = SpaceBarcodeElement.BarcodeTypeEnum.Internal;
                                break;
                        }
                        string view = properties.Count >= i + 3 ? properties[i + 2] : "";
                        switch (view.ToLower())
                        {
                            case "img":
                                (spaceElements[barCode] as SpaceBarcodeElement).View = SpaceBarcodeElement.BarcodeViewEnum.Img;
                                break;
                            case "num":
                                (spaceElements[barCode] as SpaceBarcodeElement).View = SpaceBarcodeElement.BarcodeViewEnum.Num;
                                break;
                            default:
                                (spaceElements[barCode] as SpaceBarcodeElement).View = SpaceBarcodeElement.BarcodeViewEnum.Img;
                                break;
                        }
                        i++;
                        i++;
                        break;
                    case "GOODS_CODE":
                        {
                            tmp = GetLabelElementById(properties[i]);
                            Control goodsCodeImg = new Control();
                            if (tmp != null)
                            {
                                goodsCodeImg = PlaceSpaceElement(ctrl as Panel, tmp, 0, 0);
                            }
                            else
                                MessageBox.Show(string.Format("Аттрибут '{0}' не будет обработан!", properties[i]), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            bool printAsQr = false;
                            // The flag is stored as an integer and converted through Int16 to a
                            // boolean, so "1" gives true; when no value follows, it stays false.
                            if (properties.Count >= i + 2)
                            {
                                printAsQr = Convert.ToBoolean(Convert.ToInt16(properties[i + 1]));
                            }
                            (spaceElements[goodsCodeImg] as SpaceQRElement).PrintAsQR = printAsQr;
                            i++;
                        }
                        break;
                    case "KIZ_BARCODE":
                        {
                            tmp = GetLabelElementById(properties[i]);
                            Control kizBarcodeImg = new Control();
                            if (tmp != null)
                            {
                                kizBarcodeImg = PlaceSpaceElement(ctrl as Panel, tmp, 0, 0);
                            }
                            else
                                MessageBox.Show(string.Format("Аттрибут '{0}' не будет обработан!", properties[i]), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            bool printAsDataMatrix = false;
                            if (properties.Count >= i + 2)
                            {
                                printAsDataMatrix = Convert.ToBoolean(Convert.ToInt16(properties[i + 1]));
                            }
                            (spaceElements[kizBarcodeImg] as SpaceDataMatrixElement).PrintAsDataMatrix = printAsDataMatrix;
                            i++;
                        }
                        break;
                    case "IS_KIZ":
                        {
                            tmp = GetLabelElementById(properties[i]);
                            Control isKiz = new Control();
                            if (tmp != null)
                            {
                                isKiz = PlaceSpaceElement(ctrl as Panel, tmp, 0, 0);
                            }
                            else
                                MessageBox.Show(string.Format("Аттрибут '{0}' не будет обработан!", properties[i]), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            var cont = (spaceElements[isKiz] as SpaceIsKizElement);
                            // Both texts are applied only when the list has two more values;
                            // otherwise the defaults set in PlaceSpaceElement remain.
                            if (properties.Count >= i + 3)
                            {
                                var yesVal = properties[i + 1];
                                var noVal = properties[i + 2];
                                if (yesVal != null)
                                    cont.YesValue = yesVal;
                                if (noVal != null)
                                    cont.NoValue = noVal;
                            }
                            i += 2;
                        }
                        break;
                    default:
                        {
                            if (IsDateElement(properties[i]))
                            {
                                string template = (spaceElements[ctrl] as SpaceContainerElement).TextTemplate;
                                if (template.Contains("{" + elementCount.ToString() + ":"))
                                {
                                    int startIndeex = template.IndexOf('{');
                                    int endIndex = template.IndexOf('}');
                                    string sformat = template.Substring(startIndeex, endIndex - startIndeex);
                                    string toRemove = "{" + elementCount.ToString() + ":";
                                    sformat = sformat.Replace(toRemove, "");
                                    template = template.Remove(startIndeex, endIndex - startIndeex + 1);
                                    template = template.Insert(startIndeex, "{" + elementCount.ToString() + "}");
                                }
                                (spaceElements[ctrl] as SpaceContainerElement).TextTemplate = template;
                            }
                            tmp = GetLabelElementById(properties[i]);
                            if (tmp != null)
                                PlaceSpaceElement(ctrl as Panel, tmp, 0, 0);
                            else
                                MessageBox.Show(string.Format("Аттрибут '{0}' не будет обработан!", properties[i]), "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        break;
                }
                // elementCount tracks the position among the data fields, skipping images and
                // labels.
                if (prop != "IMAGE" && prop != "LABEL")
                    elementCount++;
            }
        }

        /// <summary>
        /// Applies a parsed document: table mode from the stel attribute, the border checkbox (with
        /// true passed as the default), and every non-comment entity. In table mode, every section
        /// is then frozen like a table cell: its mover and resizer are disposed, and Ctrl+click
        /// selection is attached.
        /// </summary>
        private void FromXmlDocument(XmlDocument doc)
        {
            // Table mode is switched on only by an attribute value of exactly "1". It is never
            // switched off here, because ClearAll has already reset it.
            if (IsAttributeExists(doc["Template"], "stel") && doc["Template"].Attributes["stel"].Value == "1")
                bStel = true;
            cbBorder.Checked = Utils.GetBool(doc["Template"], "SHOW_BORDER", true);

            foreach (XmlNode node in doc["Template"]["TemplateEntities"].ChildNodes)
            {
                if (node is XmlComment)
                    continue;
                FromXml(node);
            }
            if (bStel)
                foreach (Control ctrl in SpacePanel.Controls)
                    if (ctrl is Panel)
                    {
                        Movers[ctrl].Dispose();
                        Resizers[ctrl].Dispose();
                        ctrl.MouseDown += new MouseEventHandler(tableControl_MouseDown);
                    }
            Select(null);
        }

        /// <summary>
        /// Loads XML text; blank input is ignored and leaves the design untouched. The text is
        /// parsed before ClearAll, so malformed XML throws from LoadXml while the current design is
        /// still intact. ClearAll empties the baseline, so the check below always stores the loaded
        /// text as the new baseline.
        /// </summary>
        private void FromXml(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return;
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            ClearAll();
            if (this.xmlForCompare == string.Empty)
                this.xmlForCompare = xml;
            this.FromXmlDocument(doc);
        }

        private bool IsAttributeExists(XmlNode node, string attrName)
        {
            foreach (XmlAttribute attr in node.Attributes)
                if (attr.Name == attrName)
                    return true;
            return false;
        }
        #endregion

        #region Interface methods
        /// <summary>
        /// Asks for a path, writes the design indented in the control's encoding, then stores the
        /// baseline and the new file name. Any exception is shown in a message box, and in that
        /// case neither the baseline nor the name changes.
        /// </summary>
        public void SaveAs()
        {
            try
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string fname = saveFileDialog1.FileName;
                    XmlDocument doc = ToXmlDocument();
                    string xml = ToXml(doc);

                    using (XmlTextWriter xw = new XmlTextWriter(fname, _encoding))
                    {
                        xw.Formatting = Formatting.Indented;
                        doc.Save(xw);
                    }

                    // The baseline is the compact InnerXml, not the indented file, which is the
                    // same form ToXml produces for IsModified.
                    this.xmlForCompare = xml;
                    this.FileName = fname;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes to the current FileName the same way SaveAs does, but without a dialog; an empty
        /// or invalid name raises an exception that is only reported in a message box.
        /// </summary>
        public void Save()
        {
            try
            {
                XmlDocument doc = ToXmlDocument();
                string xml = ToXml(doc);

                using (XmlTextWriter xw = new XmlTextWriter(this.FileName, _encoding))
                {
                    xw.Formatting = Formatting.Indented;
                    doc.Save(xw);
                }

                this.xmlForCompare = xml;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Replaces the design with the given XML; Init must have been called first.
        /// </summary>
        public void OpenXml(string xml)
        {
            FromXml(xml);
        }

        public string GetXml()
        {
            return ToXml();
        }

        /// <summary>
        /// Empties the design and the selection, and clears the file name, which raises
        /// FileNameChanged.
        /// </summary>
        public void New()
        {
            ClearAll();
            this.SelectedSections.Clear();
            this.FileName = string.Empty;
        }

        public Encoding Encoding
        {
            get { return _encoding; }
        }
        #endregion
        
        /// <summary>
        /// Table mode flag. It is set by CreateTable or by a stel="1" attribute on load, written
        /// back as that attribute, and cleared by ClearAll.
        /// </summary>
        private bool bStel = false;

        /// <summary>
        /// Releases the component container when disposing; the base call disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three equal columns holding the toolbox, the preview with its border checkbox,
        /// and the property grid. The width and height boxes sit in a panel created hidden, and
        /// their TextChanged handlers are attached after their initial text is set, so the handlers
        /// do not run during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbHeight = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbWidth = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cbBorder = new System.Windows.Forms.CheckBox();
            this.SpacePanel = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pGrid = new System.Windows.Forms.PropertyGrid();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.ucToolbox1 = new ucToolbox();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.MainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ucToolbox1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(4, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(324, 507);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Список элементов";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(335, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(324, 507);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Предварительный просмотр";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbHeight);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.tbWidth);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 459);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(318, 45);
            this.panel2.TabIndex = 7;
            this.panel2.Visible = false;
            // 
            // tbHeight
            // 
            this.tbHeight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.tbHeight.Location = new System.Drawing.Point(238, 13);
            this.tbHeight.Name = "tbHeight";
            this.tbHeight.Size = new System.Drawing.Size(66, 20);
            this.tbHeight.TabIndex = 4;
            this.tbHeight.TabStop = false;
            this.tbHeight.Text = "20";
            this.tbHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbHeight.TextChanged += new System.EventHandler(this.tbWidth_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Ширина:";
            // 
            // tbWidth
            // 
            this.tbWidth.Location = new System.Drawing.Point(67, 13);
            this.tbWidth.Name = "tbWidth";
            this.tbWidth.Size = new System.Drawing.Size(66, 20);
            this.tbWidth.TabIndex = 2;
            this.tbWidth.TabStop = false;
            this.tbWidth.Text = "30";
            this.tbWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbWidth.TextChanged += new System.EventHandler(this.tbWidth_TextChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(184, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Высота:";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel1.Controls.Add(this.cbBorder);
            this.panel1.Controls.Add(this.SpacePanel);
            this.panel1.Location = new System.Drawing.Point(13, 115);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 270);
            this.panel1.TabIndex = 6;
            // 
            // cbBorder
            // 
            this.cbBorder.AutoSize = true;
            this.cbBorder.Checked = true;
            this.cbBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBorder.Location = new System.Drawing.Point(3, 16);
            this.cbBorder.Name = "cbBorder";
            this.cbBorder.Size = new System.Drawing.Size(134, 17);
            this.cbBorder.TabIndex = 1;
            this.cbBorder.Text = "Прорисовка границы";
            this.cbBorder.UseVisualStyleBackColor = true;
            // 
            // SpacePanel
            // 
            this.SpacePanel.AllowDrop = true;
            this.SpacePanel.BackColor = System.Drawing.Color.White;
            this.SpacePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SpacePanel.Location = new System.Drawing.Point(0, 48);
            this.SpacePanel.Name = "SpacePanel";
            this.SpacePanel.Size = new System.Drawing.Size(300, 200);
            this.SpacePanel.TabIndex = 0;
            this.SpacePanel.DragOver += new System.Windows.Forms.DragEventHandler(this.SpacePanel_DragOver);
            this.SpacePanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.SpacePanel_DragDrop);
            this.SpacePanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.SpacePanel_MouseClick);
            this.SpacePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SpacePanel_MouseDown);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pGrid);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(666, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(326, 507);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Свойства элемента";
            // 
            // pGrid
            // 
            this.pGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pGrid.Location = new System.Drawing.Point(3, 16);
            this.pGrid.Name = "pGrid";
            this.pGrid.Size = new System.Drawing.Size(320, 488);
            this.pGrid.TabIndex = 0;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Xml files (*.xml)|*.xml";
            // 
            // MainTableLayoutPanel
            // 
            this.MainTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.MainTableLayoutPanel.ColumnCount = 3;
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.MainTableLayoutPanel.Controls.Add(this.groupBox2, 0, 0);
            this.MainTableLayoutPanel.Controls.Add(this.groupBox3, 2, 0);
            this.MainTableLayoutPanel.Controls.Add(this.groupBox1, 1, 0);
            this.MainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            this.MainTableLayoutPanel.RowCount = 1;
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainTableLayoutPanel.Size = new System.Drawing.Size(996, 515);
            this.MainTableLayoutPanel.TabIndex = 8;
            // 
            // ucToolbox1
            // 
            this.ucToolbox1.AutoScroll = true;
            this.ucToolbox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucToolbox1.Location = new System.Drawing.Point(3, 16);
            this.ucToolbox1.Name = "ucToolbox1";
            this.ucToolbox1.Size = new System.Drawing.Size(318, 488);
            this.ucToolbox1.TabIndex = 0;
            // 
            // TemplateDesignerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainTableLayoutPanel);
            this.Name = "TemplateDesignerControl";
            this.Size = new System.Drawing.Size(996, 515);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
