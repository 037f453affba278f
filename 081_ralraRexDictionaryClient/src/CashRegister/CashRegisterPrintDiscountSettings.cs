/*
 * Edits the discount printing options for cash-register cheques and stores them as a small XML
 * document. The constructor fills the discount-type list from an enum, then Object2Control copies
 * a stored node into four check boxes and the combo box. The Value property works the other way,
 * rebuilding a Value element from the controls each time it is read. Every check-box or combo-box
 * change raises Changed through OnChanged, so a host can read Value again after the user edits.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.CommonEx;
using ralraRex.MetaData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.Dictionary.Client.CashRegister
{
    public class CashRegisterPrintDiscountSettings : UserControl
    {
        /// <summary>
        /// The inner XML of node must hold a Value root element. The list is bound before
        /// Object2Control runs, because selecting a stored enum value needs that value to be in the
        /// data source.
        /// </summary>
        public CashRegisterPrintDiscountSettings(XmlNode node)
        {
            InitializeComponent();
            PrintTypeOfDiscountComboBox.DisplayMember = "Text";
            PrintTypeOfDiscountComboBox.ValueMember = "Value";
            // Each enum member becomes an item whose Text and Value properties match the
            // DisplayMember and ValueMember set above. Text comes from the member's
            // EnumDescriptionAttribute when it has one, and from the member's name otherwise.
            PrintTypeOfDiscountComboBox.DataSource = Enum.GetValues(typeof(ArmDisplayDiscountInKkmChequeItem))
                                    .Cast<ArmDisplayDiscountInKkmChequeItem>()
                                    .Select((value) =>
                                    {
                                        var attributes = value.GetType()
                                        .GetField(value.ToString())
                                        .GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
                                        if (attributes.Length > 0 && attributes[0] is EnumDescriptionAttribute)
                                        {
                                            return new { Text = (attributes[0] as EnumDescriptionAttribute).Value, Value = value };
                                        }
                                        else
                                        {
                                            return new { Text = value.ToString(), Value = value };
                                        }
                                    })
                                    .ToList();
            // No handler can be attached to Changed before the constructor returns, so the change
            // events raised while loading reach no subscriber.
            Object2Control(node);
        }

        /// <summary>
        /// Builds a fresh document whose Value root holds five elements in a fixed order. The
        /// booleans are written with bool.ToString, so their text is "True" or "False".
        /// </summary>
        private XmlNode Control2Object()
        {
            var document = new XmlDocument();
            var root = document.CreateElement("Value");
            var printTypeOfDiscountNode = document.CreateElement("PrintTypeOfDiscount");
            var printPriceForItemWithoutDiscountNode = document.CreateElement("PrintPriceForItemWithoutDiscount");
            var printSummForItemWithoutDiscountNode = document.CreateElement("PrintSummForItemWithoutDiscount");
            var printSummDiscountNode = document.CreateElement("PrintSummDiscount");
            var printSummForChequeWithoutDiscountNode = document.CreateElement("PrintSummForChequeWithoutDiscount");
         
            // SelectedValue holds the enum member, so this writes its name, which Object2Control
            // reads back with Enum.TryParse.
            printTypeOfDiscountNode.InnerText = PrintTypeOfDiscountComboBox.SelectedValue.ToString();
            printPriceForItemWithoutDiscountNode.InnerText = PrintPriceForItemWithoutDiscountCheckBox.Checked.ToString();
            printSummForItemWithoutDiscountNode.InnerText = PrintSummForItemWithoutDiscountСheckBox.Checked.ToString();
            printSummDiscountNode.InnerText = PrintSummDiscountCheckBox.Checked.ToString();
            printSummForChequeWithoutDiscountNode.InnerText = PrintSummForChequeWithoutDiscountCheckBox.Checked.ToString();

            document.AppendChild(root);
            root.AppendChild(printTypeOfDiscountNode);
            root.AppendChild(printPriceForItemWithoutDiscountNode);
            root.AppendChild(printSummForItemWithoutDiscountNode);
            root.AppendChild(printSummDiscountNode);
            root.AppendChild(printSummForChequeWithoutDiscountNode);
            return document;
        }

        /// <summary>
        /// Parses the inner XML of node as a separate document, so node itself is not searched and
        /// each path starts at its Value child. Every setting is optional: a missing element leaves
        /// its control in its current state.
        /// </summary>
        private void Object2Control(XmlNode node)
        {
            var document = new XmlDocument();
            document.LoadXml(node.InnerXml);

            var printPriceForItemWithoutDiscountNode = document.SelectSingleNode("Value/PrintPriceForItemWithoutDiscount");
            if (printPriceForItemWithoutDiscountNode != null)
                PrintPriceForItemWithoutDiscountCheckBox.Checked = bool.Parse(printPriceForItemWithoutDiscountNode.InnerText);

            var printSummForItemWithoutDiscountNode = document.SelectSingleNode("Value/PrintSummForItemWithoutDiscount");
            if (printSummForItemWithoutDiscountNode != null)
                PrintSummForItemWithoutDiscountСheckBox.Checked = bool.Parse(printSummForItemWithoutDiscountNode.InnerText);

            var printSummDiscountNode = document.SelectSingleNode("Value/PrintSummDiscount");
            if (printSummDiscountNode != null)
                PrintSummDiscountCheckBox.Checked = bool.Parse(printSummDiscountNode.InnerText);

            var printSummForChequeWithoutDiscountNode = document.SelectSingleNode("Value/PrintSummForChequeWithoutDiscount");
            if (printSummForChequeWithoutDiscountNode != null)
                PrintSummForChequeWithoutDiscountCheckBox.Checked = bool.Parse(printSummForChequeWithoutDiscountNode.InnerText);
            var printTypeOfDiscountNode = document.SelectSingleNode("Value/PrintTypeOfDiscount");
            ArmDisplayDiscountInKkmChequeItem tempPrintTypeItem;
            // A missing or unrecognised type name leaves the combo box on whatever item the
            // binding selected.
            if (printTypeOfDiscountNode != null && Enum.TryParse(printTypeOfDiscountNode.InnerText, out tempPrintTypeItem))
                PrintTypeOfDiscountComboBox.SelectedValue = tempPrintTypeItem;
        }

        public string Value
        {
            // Returns serialized XML such as
            // <Value><PrintTypeOfDiscount>Name</PrintTypeOfDiscount><PrintPriceForItemWithoutDiscount>True</PrintPriceForItemWithoutDiscount>…</Value>,
            // rebuilt on every read, so it always reflects the current control state.
            get { return Control2Object().OuterXml; }
        }

        public event EventHandler<EventArgs> Changed;

        protected virtual void OnChanged()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate, even if a handler is removed between them.
            var handler = Changed;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// This handler and the four below it only forward to OnChanged. Each is attached to its
        /// control's change event in InitializeComponent.
        /// </summary>
        private void PrintPriceForItemWithoutDiscountCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void PrintSummForItemWithoutDiscountСheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void PrintSummDiscountCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void PrintSummForChequeWithoutDiscountCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void PrintTypeOfDiscountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private CheckBox PrintPriceForItemWithoutDiscountCheckBox;
        private CheckBox PrintSummForItemWithoutDiscountСheckBox;
        private CheckBox PrintSummDiscountCheckBox;
        private CheckBox PrintSummForChequeWithoutDiscountCheckBox;
        private ComboBox PrintTypeOfDiscountComboBox;
        private Label PrintTypeOfDiscountLabel;

        /// <summary>
        /// Stacks the controls top to bottom at x=3 and wires each one's change event. The combo
        /// box uses DropDownList, so users can only pick one of the listed enum items.
        /// </summary>
        private void InitializeComponent()
        {
            PrintPriceForItemWithoutDiscountCheckBox = new CheckBox();
            PrintSummForItemWithoutDiscountСheckBox = new CheckBox();
            PrintSummDiscountCheckBox = new CheckBox();
            PrintSummForChequeWithoutDiscountCheckBox = new CheckBox();
            PrintTypeOfDiscountComboBox = new ComboBox();
            PrintTypeOfDiscountLabel = new Label();
            SuspendLayout();
            // 
            // PrintPriceForItemWithoutDiscountCheckBox
            // 
            PrintPriceForItemWithoutDiscountCheckBox.AutoSize = true;
            PrintPriceForItemWithoutDiscountCheckBox.Location = new Point(3, 3);
            PrintPriceForItemWithoutDiscountCheckBox.Name = "PrintPriceForItemWithoutDiscountCheckBox";
            PrintPriceForItemWithoutDiscountCheckBox.Size = new Size(210, 17);
            PrintPriceForItemWithoutDiscountCheckBox.TabIndex = 55;
            PrintPriceForItemWithoutDiscountCheckBox.Text = "Печать цены за единицу без скидки";
            PrintPriceForItemWithoutDiscountCheckBox.UseVisualStyleBackColor = true;
            PrintPriceForItemWithoutDiscountCheckBox.CheckedChanged += new EventHandler(PrintPriceForItemWithoutDiscountCheckBox_CheckedChanged);
            // 
            // PrintSummForItemWithoutDiscountСheckBox
            // 
            PrintSummForItemWithoutDiscountСheckBox.AutoSize = true;
            PrintSummForItemWithoutDiscountСheckBox.Location = new Point(3, 26);
            PrintSummForItemWithoutDiscountСheckBox.Name = "PrintSummForItemWithoutDiscountСheckBox";
            PrintSummForItemWithoutDiscountСheckBox.Size = new Size(219, 17);
            PrintSummForItemWithoutDiscountСheckBox.TabIndex = 56;
            PrintSummForItemWithoutDiscountСheckBox.Text = "Печать суммы за единицу без скидки";
            PrintSummForItemWithoutDiscountСheckBox.UseVisualStyleBackColor = true;
            PrintSummForItemWithoutDiscountСheckBox.CheckedChanged += new EventHandler(PrintSummForItemWithoutDiscountСheckBox_CheckedChanged);
            // 
            // PrintSummDiscountCheckBox
            // 
            PrintSummDiscountCheckBox.AutoSize = true;
            PrintSummDiscountCheckBox.Location = new Point(3, 49);
            PrintSummDiscountCheckBox.Name = "PrintSummDiscountCheckBox";
            PrintSummDiscountCheckBox.Size = new Size(139, 17);
            PrintSummDiscountCheckBox.TabIndex = 57;
            PrintSummDiscountCheckBox.Text = "Печать суммы скидки";
            PrintSummDiscountCheckBox.UseVisualStyleBackColor = true;
            PrintSummDiscountCheckBox.CheckedChanged += new EventHandler(PrintSummDiscountCheckBox_CheckedChanged);
            // 
            // PrintSummForChequeWithoutDiscountCheckBox
            // 
            PrintSummForChequeWithoutDiscountCheckBox.AutoSize = true;
            PrintSummForChequeWithoutDiscountCheckBox.Location = new Point(3, 72);
            PrintSummForChequeWithoutDiscountCheckBox.Name = "PrintSummForChequeWithoutDiscountCheckBox";
            PrintSummForChequeWithoutDiscountCheckBox.Size = new Size(200, 17);
            PrintSummForChequeWithoutDiscountCheckBox.TabIndex = 58;
            PrintSummForChequeWithoutDiscountCheckBox.Text = "Печать суммы по чеку без скидки";
            PrintSummForChequeWithoutDiscountCheckBox.UseVisualStyleBackColor = true;
            PrintSummForChequeWithoutDiscountCheckBox.CheckedChanged += new EventHandler(PrintSummForChequeWithoutDiscountCheckBox_CheckedChanged);
            // 
            // PrintTypeOfDiscountComboBox
            // 
            PrintTypeOfDiscountComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            PrintTypeOfDiscountComboBox.FormattingEnabled = true;
            PrintTypeOfDiscountComboBox.Location = new Point(3, 95);
            PrintTypeOfDiscountComboBox.Name = "PrintTypeOfDiscountComboBox";
            PrintTypeOfDiscountComboBox.Size = new Size(121, 21);
            PrintTypeOfDiscountComboBox.TabIndex = 60;
            PrintTypeOfDiscountComboBox.SelectedIndexChanged += new EventHandler(PrintTypeOfDiscountComboBox_SelectedIndexChanged);
            // 
            // PrintTypeOfDiscountLabel
            // 
            PrintTypeOfDiscountLabel.AutoSize = true;
            PrintTypeOfDiscountLabel.Location = new Point(130, 98);
            PrintTypeOfDiscountLabel.Name = "PrintTypeOfDiscountLabel";
            PrintTypeOfDiscountLabel.Size = new Size(106, 13);
            PrintTypeOfDiscountLabel.TabIndex = 61;
            PrintTypeOfDiscountLabel.Text = "Тип скидки на чеке";
            // 
            // CashRegisterPrintDiscountSettings
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(PrintTypeOfDiscountLabel);
            Controls.Add(PrintTypeOfDiscountComboBox);
            Controls.Add(PrintSummForChequeWithoutDiscountCheckBox);
            Controls.Add(PrintSummDiscountCheckBox);
            Controls.Add(PrintSummForItemWithoutDiscountСheckBox);
            Controls.Add(PrintPriceForItemWithoutDiscountCheckBox);
            Name = "CashRegisterPrintDiscountSettings";
            Size = new Size(269, 132);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
