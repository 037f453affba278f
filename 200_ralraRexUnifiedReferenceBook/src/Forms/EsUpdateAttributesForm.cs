/*
 * Shows a goods record from a pharmacy contract beside the matching ES record, one row per
 * property, and lets the user toggle a per-property check flag by clicking the middle picture.
 * Initialize takes both records from an IEsGoodsCollapseIterator, works on a clone of the contract
 * record, and builds one PropertyItem per displayed property. InitBody builds the grid once, and
 * later records only refill it. OK, Prev and Next all call Copy on the original with the clone.
 * Prev and Next then move the iterator and run Initialize again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using ralraRex.UnifiedReferenceBook.BusinessLogics;
using ralraRex.UnifiedReferenceBook.BusinessObjects;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Views;

namespace ralraRex.UnifiedReferenceBook.Forms
{
    public class EsUpdateAttributesForm : Form
    {
        private const int DefaultRowHeight = 22;
        
        private IEsGoodsCollapseIterator _source;
        private readonly COLLAPSE_BL _collapseBl = new COLLAPSE_BL();
        
        private ES_COLLAPSE_GOODS_NEW _itemOld;
        private ES_COLLAPSE_GOODS_NEW _itemNew;
        
        private PropertyItem[] _items;
        private readonly ToolTip toolTip = new ToolTip();

        private IContainer components;
        private TableLayoutPanel table;
        private Label label1;
        private Label label2;
        private ImageList images;
        private Panel panelFooter;
        private Button buttonOk;
        private Button buttonCancel;
        private Button buttonPrev;
        private Button buttonNext;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        
        /// <summary>
        /// Cancel stays the result unless OK is pressed.
        /// </summary>
        public EsUpdateAttributesForm()
        {
            InitializeComponent();
            DialogResult = DialogResult.Cancel;
        }
        
        /// <summary>
        /// Must run before the form is shown. Flag changes go into _itemNew, and _itemOld is
        /// untouched until a button handler calls Copy. Only properties carrying
        /// BrowsableAttribute(true) survive the filter, because PropertyItem leaves Browsable false
        /// when the attribute is absent.
        /// </summary>
        public void Initialize(IEsGoodsCollapseIterator source)
        {
            _source = source;

            ES_COLLAPSE_GOODS_NEW contractItem = _source.GetGoods();

            ES_COLLAPSE_GOODS_NEW esItem = _source.GetEs();
            _collapseBl.GetAttributes(contractItem, esItem);

            _itemOld = contractItem;
            _itemNew = contractItem.Clone();

            List<PropertyItem> items = new List<PropertyItem>();

            Type tpES = esItem.GetType();

            Font font = new Font(Font.FontFamily, 8, Font.Style);
            Font boldFont = new Font(Font.FontFamily, 8, FontStyle.Bold);
            
            // Each ES property is looked up by the contract property's name, so the two value
            // columns pair up by property name.
            foreach (PropertyInfo propertyInfo in contractItem.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                items.Add(new PropertyItem(propertyInfo, _itemNew, tpES.GetProperty(propertyInfo.Name), esItem, font, boldFont));

            items = items.FindAll(a => a.Browsable);
            // Sorted by DisplayIndex; properties without DisplayIndexAttribute get 0 and come
            // before those with positive indexes.
            items.Sort();

            _items = new PropertyItem[items.Count];

            for (int i = 0; i < _items.Length; i++)
                _items[i] = items[i];

            buttonPrev.Enabled = source.CanMovePrior();
            buttonNext.Enabled = source.CanMoveNext();
            
            FillPanel();
        }

        /// <summary>
        /// Rows are counted from tableLayoutPanel1.RowCount, which InitBody sets only for the first
        /// record. Later records reuse those cells, so each record must yield as many displayed
        /// properties as the first.
        /// </summary>
        private void FillPanel()
        {
            InitBody();

            for (int j = 0; j < tableLayoutPanel1.RowCount; j++)
            {
                PropertyItem item = _items[j];

                SetValueLabel(0, j, item.DisplayName);
                SetValueLabel(1, j, item.ValueA);
                SetValuePicture(2, j, item);
                SetValueLabel(3, j, item.DisplayName);
                SetValueLabel(4, j, item.ValueB);
            }
        }

        /// <summary>
        /// Addresses column i, row j. A label gets the text, plus the same text as its tooltip. A
        /// picture cell, created earlier for a boolean value, changes image only when the value is
        /// a boolean marker; otherwise it is left as it was.
        /// </summary>
        private void SetValueLabel(Int32 i, Int32 j, String value)
        {
            Control control = tableLayoutPanel1.GetControlFromPosition(i, j);

            if (control is Label label)
            {
                label.Text = value;
                toolTip.SetToolTip(label, value);
            }
            else if (control is PictureBox valuePicture && (value == "<TRUE>" || value == "<FALSE>"))
                valuePicture.Image = images.Images[GetImageIndex(value)];
        }

        /// <summary>
        /// Rebinds the middle picture to the current PropertyItem, so a click toggles the flag of
        /// the record now shown and not the one the cell was built for.
        /// </summary>
        private void SetValuePicture(Int32 i, Int32 j, PropertyItem propertyItem)
        {
            if (!(tableLayoutPanel1.GetControlFromPosition(i, j) is PictureBox pb))
                return;

            pb.Image = images.Images[propertyItem.ImageIndex];
            pb.Tag = propertyItem;
        }

        /// <summary>
        /// A numeric string is used directly as the image index. Otherwise "&lt;TRUE&gt;" maps to
        /// 1, and anything else, "&lt;FALSE&gt;" included, maps to 0.
        /// </summary>
        private static int GetImageIndex(string value)
        {
            int index;

            if (Int32.TryParse(value, out index))
                return index;

            return value == "<TRUE>" ? 1 : 0;
        }

        /// <summary>
        /// Runs once per form, since a non-zero RowCount means the cells exist. Controls are added
        /// without positions, so with five columns each group of five Add calls fills one row in
        /// order: name, contract value, check picture, name, ES value.
        /// </summary>
        private void InitBody()
        {
            if (tableLayoutPanel1.RowCount != 0) 
                return;

            tableLayoutPanel1.RowCount = _items.Length;

            foreach (PropertyItem item in _items)
            {
                Font headerFont = new Font(item.Font, FontStyle.Bold);
                PictureBox pictureBox = new PictureBox
                {
                    Image = images.Images[item.ImageIndex],
                    Tag = item,
                    Dock = DockStyle.None,
                    AutoSize = true
                };

                // Removing before adding keeps exactly one Click handler on the picture.
                pictureBox.Click -= pictureBox_Click;
                pictureBox.Click += pictureBox_Click;
                
                tableLayoutPanel1.Controls.Add(GetControl(item.DisplayName, headerFont));
                tableLayoutPanel1.Controls.Add(GetControl(item.ValueA, item.Font));
                tableLayoutPanel1.Controls.Add(pictureBox);
                tableLayoutPanel1.Controls.Add(GetControl(item.DisplayName, headerFont));
                tableLayoutPanel1.Controls.Add(GetControl(item.ValueB, item.Font));
            }
        }

        private Label GetLabel(string text, Font font)
        {
            Label label = new Label
            {
                Text = text,
                Font = font
            };

            toolTip.SetToolTip(label, label.Text);

            return label;
        }

        /// <summary>
        /// Boolean markers become check images; every other value becomes a label with a tooltip.
        /// </summary>
        private Control GetControl(string value, Font font)
        {
            Control res;

            if (value == "<TRUE>" || value == "<FALSE>")
                res = new PictureBox() { Image = images.Images[GetImageIndex(value)] };
            else
                res = GetLabel(value, font);

            res.Dock = DockStyle.None;
            res.AutoSize = true;

            return res;
        }

        /// <summary>
        /// Toggles between 0 and 1 and leaves any other index, such as 2, unchanged. The ImageIndex
        /// setter also writes the new value into the clone's CHECK_ property.
        /// </summary>
        private void pictureBox_Click(object sender, EventArgs e)
        {
            if (!(sender is PictureBox pb))
                return;

            if (!(pb.Tag is PropertyItem item))
                return;

            item.ImageIndex = item.ImageIndex == 0 ? (byte)1 : (item.ImageIndex == 1 ? (byte)0 : item.ImageIndex);
            pb.Image = images.Images[item.ImageIndex];
        }

        /// <summary>
        /// Nothing is copied here, so edits to the record on screen are dropped. Records already
        /// left through Prev or Next had their edits copied at that point.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Copies the edited clone into the original and asks the iterator to refresh before
        /// closing with OK.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            _itemOld.Copy(_itemNew);

            _source.Refresh();

            Close();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Edits are copied into the current record before moving, and then the form is rebuilt for
        /// the new position.
        /// </summary>
        private void ButtonPrev_Click(object sender, EventArgs e)
        {
            _itemOld.Copy(_itemNew);
            
            _source.MovePrior();
            
            Initialize(_source);
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            _itemOld.Copy(_itemNew);
            
            _source.MoveNext();
            
            Initialize(_source);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// One display row. It reads property A from the edited clone and property B from the ES
        /// record, formats both as text, and binds the check flag to a CHECK_-prefixed property of
        /// the clone when one exists.
        /// </summary>
        private class PropertyItem : IComparable
        {
            private readonly PropertyInfo _propertyCheck;
            private readonly PropertyInfo _propertyA;
            private readonly PropertyInfo _propertyB;
            private readonly object _objectA;
            
            private readonly string _valueA;
            private readonly string _valueB;
            private readonly string _displayName;
            private readonly int _displayIndex;
            private readonly bool _browsable;

            private readonly Font _boldFont;
            private readonly Font _font;

            private byte _imageIndex;

            private int _height;

            public PropertyItem(PropertyInfo propertyA, object valueA, PropertyInfo propertyB, object valueB, Font font, Font boldFont)
            {
                _font = font;
                _boldFont = boldFont;
                
                _objectA = valueA;
                _propertyA = propertyA;
                _propertyB = propertyB;

                // When the CHECK_ property exists it must be of type byte: its value is unboxed to
                // byte here and written back as a byte by ImageIndex.
                _propertyCheck = valueA.GetType().GetProperty("CHECK_" + _propertyA.Name);

                if (_propertyCheck != null) 
                    _imageIndex = (byte) _propertyCheck.GetValue(_objectA, null);

                Object o = _propertyA.GetValue(valueA, null);
                _valueA = GetText(o);
                o = _propertyB.GetValue(valueB, null);
                _valueB = GetText(o);

                // If an attribute is absent, its default stays: Browsable false, DisplayName null,
                // DisplayIndex 0. If an attribute appears twice, the last one found wins.
                foreach (object customAttribute in _propertyA.GetCustomAttributes(false))
                {
                    BrowsableAttribute ba = customAttribute as BrowsableAttribute;
                    if (ba != null)
                        _browsable = ba.Browsable;

                    DisplayNameAttribute da = customAttribute as DisplayNameAttribute;
                    if (da != null)
                        _displayName = da.DisplayName;

                    DisplayIndexAttribute di = customAttribute as DisplayIndexAttribute;
                    if (di != null)
                        _displayIndex = di.DisplayIndex;
                }
            }

            /// <summary>
            /// Booleans become the "&lt;TRUE&gt;" and "&lt;FALSE&gt;" markers that the form
            /// replaces with check images. Decimals get two fraction digits and no grouping, so
            /// 1234.5 becomes 1234.50, with the current culture's decimal separator.
            /// DateTime.MinValue becomes a blank date mask; other dates use dd.MM.yyyy.
            /// </summary>
            private static string GetText(Object value)
            {
                if (value == null)
                    return "";

                switch (value.GetType().FullName)
                {
                    case "System.Boolean":
                    {
                        if (!(bool) value)
                            return "<FALSE>";
                        else
                            return "<TRUE>";
                    }
                    case "System.Decimal":
                    {
                        return ((Decimal) value).ToString("#################0.00");
                    }
                    case "System.DateTime":
                    {
                        if ((DateTime) value == DateTime.MinValue)
                            return "  .  .   ";

                        return ((DateTime) value).ToString("dd.MM.yyyy");
                    }
                }

                return value.ToString();
            }

            public byte ImageIndex
            {
                get { return _imageIndex; }
                set
                {
                    _imageIndex = value;

                    if (_propertyCheck != null)
                        _propertyCheck.SetValue(_objectA, _imageIndex, null);
                }
            }

            public string DisplayName
            {
                get { return _displayName; }
            }

            public int DisplayIndex
            {
                get { return _displayIndex; }
            }

            public bool Browsable
            {
                get { return _browsable; }
            }

            public PropertyInfo PropertyA
            {
                get { return _propertyA; }
            }

            public PropertyInfo PropertyB
            {
                get { return _propertyB; }
            }

            public string ValueA
            {
                get { return _valueA; }
            }

            public string ValueB
            {
                get { return _valueB; }
            }

            public int Height
            {
                get { return _height; }
            }

            public Font Font
            {
                get { return _font; }
            }

            public Font BoldFont
            {
                get { return _boldFont; }
            }

            /// <summary>
            /// Orders by DisplayIndex. Compared with anything other than a PropertyItem, it reports
            /// equality.
            /// </summary>
            public Int32 CompareTo(Object obj)
            {
                PropertyItem item = obj as PropertyItem;
                
                if (item != null)
                    return DisplayIndex.CompareTo(item.DisplayIndex);

                return 0;
            }

            /// <summary>
            /// Sets the row height to the tallest of the name, value A and value B texts, each
            /// wrapped to its given width, but never below 20. For heights 15, 34 and 17 the result
            /// is 34.
            /// </summary>
            public void GetHeight(int nameWidth, int valueWidth)
            {
                Bitmap bmp = new Bitmap(10, 10);
                
                using (Graphics graphics = Graphics.FromImage(bmp))
                {
                    SizeF measureName = graphics.MeasureString(DisplayName, _font, nameWidth);
                    int h1 = (int)Math.Ceiling(measureName.Height);
                    SizeF measureA = graphics.MeasureString(ValueA, _font, valueWidth);
                    int h2 = (int)Math.Ceiling(measureA.Height);
                    int h3 = (int)Math.Ceiling(graphics.MeasureString(ValueB, _font, valueWidth).Height);
                    _height = Math.Max(h2, h3);
                    _height = Math.Max(_height, h1);
                    _height = Math.Max(_height, 20);
                }
            }
        }

        /// <summary>
        /// tableLayoutPanel1 is created with five columns and no rows; InitBody sets its row count
        /// and fills the cells at run time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EsUpdateAttributesForm));
            this.table = new TableLayoutPanel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.images = new ImageList(this.components);
            this.panelFooter = new Panel();
            this.buttonPrev = new Button();
            this.buttonNext = new Button();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.table.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.ColumnCount = 5;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 1F));
            this.table.Controls.Add(this.label1, 1, 1);
            this.table.Controls.Add(this.label2, 3, 1);
            this.table.Dock = DockStyle.Top;
            this.table.Location = new Point(0, 0);
            this.table.Name = "table";
            this.table.RowCount = 3;
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));
            this.table.Size = new Size(771, 30);
            this.table.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Fill;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new Point(0, 3);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(381, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Товар аптеки";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Fill;
            this.label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new Point(401, 3);
            this.label2.Margin = new Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(381, 24);
            this.label2.TabIndex = 1;
            this.label2.Text = "Товар ЕС";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // images
            // 
            this.images.ImageStream = ((ImageListStreamer)(resources.GetObject("images.ImageStream")));
            this.images.TransparentColor = Color.Transparent;
            this.images.Images.SetKeyName(0, "Uncheck.ico");
            this.images.Images.SetKeyName(1, "CheckBad.ico");
            this.images.Images.SetKeyName(2, "CheckGreen.ico");
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.buttonPrev);
            this.panelFooter.Controls.Add(this.buttonNext);
            this.panelFooter.Controls.Add(this.buttonOk);
            this.panelFooter.Controls.Add(this.buttonCancel);
            this.panelFooter.Dock = DockStyle.Bottom;
            this.panelFooter.Location = new Point(0, 531);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new Size(784, 30);
            this.panelFooter.TabIndex = 1;
            // 
            // buttonPrev
            // 
            this.buttonPrev.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.buttonPrev.Location = new Point(15, 3);
            this.buttonPrev.Name = "buttonPrev";
            this.buttonPrev.Size = new Size(75, 23);
            this.buttonPrev.TabIndex = 3;
            this.buttonPrev.Text = "Назад";
            this.buttonPrev.UseVisualStyleBackColor = true;
            this.buttonPrev.Click += new EventHandler(this.ButtonPrev_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.buttonNext.Location = new Point(96, 3);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(75, 23);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "Вперед";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.ButtonNext_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
            this.buttonOk.Location = new Point(613, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
            this.buttonCancel.Location = new Point(694, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.ButtonCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 22F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(780, 0);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(784, 501);
            this.panel1.TabIndex = 3;
            // 
            // EsUpdateAttributesForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 561);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.table);
            this.DoubleBuffered = true;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(800, 600);
            this.Name = "EsUpdateAttributesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Атрибуты обновления";
            this.table.ResumeLayout(false);
            this.panelFooter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
