using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx.Controls;
using ralraRex.Contracts.Client;
using ralraRex.Controls.NewControls;
using ralraRex.InvoiceOut.Bill.New.Client;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.Request.Client;

namespace ralraRex.InvoiceOut
{
    /// <summary>
    /// Раскладка формы расходной накладной (части формы держат поля и обработчики, но не их
    /// создание): снизу - кнопки, на закладке "Главная" - реквизиты, подбор товара, строки и итоги,
    /// на "Дополнительно" - документ, доверенность, рецепт, отгрузка и претензия, на "Настройки" -
    /// подсветка строк.
    /// </summary>
    public partial class InvoiceOutForm
    {
        private ToolStripMenuItem addFromTcdToolStripMenuItem;

        private static Label Caption(string text)
        {
            return new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) };
        }

        private static FlowLayoutPanel Row(params Control[] controls)
        {
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = new Padding(0) };
            row.Controls.AddRange(controls);
            return row;
        }

        private void InitializeComponent()
        {
            components = new Container();
            toolTip = new ToolTip(components);

            tabMain = new TabControl { Dock = DockStyle.Fill };
            pageMain = new TabPage("Главная");
            pageCustom = new TabPage("Дополнительно");
            pageSettings = new TabPage("Настройки");

            // Кнопки
            panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            buttonPrev = new Button { Text = "<< Назад", Size = new Size(75, 23), Location = new Point(4, 5) };
            buttonNext = new Button { Text = "Вперёд >>", Size = new Size(75, 23), Location = new Point(84, 5) };
            btnAction = new Button { Text = "Действия", Size = new Size(85, 23), Location = new Point(170, 5) };
            buttonPrint = new ActionsButton { Text = "Печать", Size = new Size(75, 23), Location = new Point(260, 5) };
            buttonSave = new Button { Text = "Применить", Size = new Size(80, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonOK = new Button { Text = "OK", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonCancel = new Button { Text = "Отмена", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            panelButtons.Controls.AddRange(new Control[] { buttonPrev, buttonNext, btnAction, buttonPrint, buttonSave, buttonOK, buttonCancel });
            panelButtons.Resize += (s, e) =>
            {
                buttonCancel.Location = new Point(panelButtons.Width - 80, 5);
                buttonOK.Location = new Point(panelButtons.Width - 160, 5);
                buttonSave.Location = new Point(panelButtons.Width - 245, 5);
            };

            actionStrip = new ContextMenuStrip(components);
            AddFromFileToolStripMenuItem = new ToolStripMenuItem("Добавить из файла");
            addItemsFromStock = new ToolStripMenuItem("Добавить все остатки склада");
            addFromTcdToolStripMenuItem = new ToolStripMenuItem("Добавить из ТСД");
            actionStrip.Items.AddRange(new ToolStripItem[] { AddFromFileToolStripMenuItem, addFromTcdToolStripMenuItem, addItemsFromStock });

            // Главная: реквизиты
            groupDoc = new GroupBox { Text = "Документ", Dock = DockStyle.Top, Height = 150 };
            labelNumber = Caption("Номер:");
            textNumber = new TextBox { Width = 120 };
            labelDate = Caption("Дата:");
            dateInvoiceOut2 = new DateControl { Width = 130 };
            storeContractor = new StoreContractor { Width = 420 };
            txtDocumentBase = new BaseDocumentSelect { Width = 300 };
            ucRequest = new RequestSelect { Width = 300 };
            contractsSelect = new ucContract { Width = 300 };
            priceListTypeSelect = new PriceListTypeSelect { Width = 300 };
            label1 = Caption("Основание:");
            label2 = Caption("Заявка:");
            label3 = Caption("Договор:");
            label4 = Caption("Прайс-лист:");
            label6 = Caption("Откуда:");
            checkCash = new CheckBox { Text = "Наличные", AutoSize = true };
            var docTable = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, AutoSize = true };
            docTable.Controls.Add(Row(labelNumber, textNumber, labelDate, dateInvoiceOut2, checkCash), 0, 0);
            docTable.SetColumnSpan(docTable.GetControlFromPosition(0, 0), 4);
            docTable.Controls.Add(Row(label6, storeContractor), 0, 1);
            docTable.SetColumnSpan(docTable.GetControlFromPosition(0, 1), 4);
            docTable.Controls.Add(Row(label1, txtDocumentBase), 0, 2);
            docTable.Controls.Add(Row(label2, ucRequest), 2, 2);
            docTable.Controls.Add(Row(label3, contractsSelect), 0, 3);
            docTable.Controls.Add(Row(label4, priceListTypeSelect), 2, 3);
            groupDoc.Controls.Add(docTable);

            groupTo = new GroupBox { Text = "Кому", Dock = DockStyle.Top, Height = 52 };
            labelContractorTo = Caption("Получатель:");
            textContractorTo = new MetaPluginDictionarySelectControl { Width = 360, PluginMnemocode = "CONTRACTOR" };
            chIsSupplier = new CheckBox { Text = "Поставщик", AutoSize = true };
            groupTo.Controls.Add(Row(labelContractorTo, textContractorTo, chIsSupplier));
            groupTo.Controls[0].Dock = DockStyle.Fill;

            groupFrom = new GroupBox { Text = "Плательщик", Dock = DockStyle.Top, Height = 52 };
            labelPayer = Caption("Плательщик:");
            textPayer = new MetaPluginDictionarySelectControl { Width = 360, PluginMnemocode = "CONTRACTOR" };
            labelDatePayer = Caption("Срок оплаты:");
            datePayer = new DateControl { Width = 130 };
            groupFrom.Controls.Add(Row(labelPayer, textPayer, labelDatePayer, datePayer));
            groupFrom.Controls[0].Dock = DockStyle.Fill;

            // Главная: подбор товара, строки, итоги
            searchPanelContainer = new Panel { Dock = DockStyle.Top, Height = 30 };
            searchPanel = new ralraRexSearchPanel { Dock = DockStyle.Fill, SearchPlugin = SearchPlugin.Stock, ShowNotFound = true, KizEnabled = true };
            searchPanelContainer.Controls.Add(searchPanel);

            gridGoods = new TableEditorControl { Dock = DockStyle.Fill };

            panelTotal = new Panel { Dock = DockStyle.Bottom, Height = 60 };
            labelSupVatSum = Caption("Сумма пост. с НДС:");
            textSupVatSum = new TextBox { ReadOnly = true, Width = 100 };
            labelRetSum = Caption("Сумма без НДС:");
            textRetSum = new TextBox { ReadOnly = true, Width = 100 };
            labelVatRetSum = Caption("НДС:");
            textVatRetSum = new TextBox { ReadOnly = true, Width = 200 };
            labelRetVatSum = Caption("Сумма с НДС:");
            textRetVatSum = new TextBox { ReadOnly = true, Width = 100 };
            label5 = Caption("Сумма пост. без НДС:");
            textSupSum = new TextBox { ReadOnly = true, Width = 100 };
            labelDiscount = Caption("Скидка, %:");
            textDiscount = new ralraRexNumericBox { Width = 70 };
            textDiscountProc = new TextBox { ReadOnly = true, Width = 60 };
            textDiscountSum = new TextBox { ReadOnly = true, Width = 100 };
            bApplyDiscount = new Button { Text = "Применить скидку", AutoSize = true };
            var totals = new FlowLayoutPanel { Dock = DockStyle.Fill };
            totals.Controls.AddRange(new Control[] { labelSupVatSum, textSupVatSum, label5, textSupSum, labelRetSum, textRetSum, labelVatRetSum, textVatRetSum,
                labelRetVatSum, textRetVatSum, labelDiscount, textDiscount, bApplyDiscount, textDiscountProc, textDiscountSum });
            panelTotal.Controls.Add(totals);

            pageMain.Controls.Add(gridGoods);
            pageMain.Controls.Add(searchPanelContainer);
            pageMain.Controls.Add(groupFrom);
            pageMain.Controls.Add(groupTo);
            pageMain.Controls.Add(groupDoc);
            pageMain.Controls.Add(panelTotal);

            // Дополнительно
            var custom = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            groupBox3 = new GroupBox { Text = "Счёт-фактура и доверенность", Width = 700, Height = 110 };
            labelDocNum = Caption("Счёт-фактура №:");
            textDocNum = new ralraRexTextEdit { Width = 120 };
            dateDocNum = new ralraRexDateTimePicker { Width = 130 };
            labelAuthNum = Caption("Доверенность №:");
            maskAuthNum = new MaskedTextBox { Width = 120 };
            lAuthNum = Caption("от");
            dateAuth = new ralraRexDateTimePicker { Width = 130 };
            label9 = Caption("Срок действия:");
            textAuthValidPeriod = new ralraRexTextEdit { Width = 80 };
            var groupBox3Rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            groupBox3Rows.Controls.Add(Row(labelDocNum, textDocNum, dateDocNum));
            groupBox3Rows.Controls.Add(Row(labelAuthNum, maskAuthNum, lAuthNum, dateAuth, label9, textAuthValidPeriod));
            groupBox3.Controls.Add(groupBox3Rows);

            groupRecipe = new GroupBox { Text = "Рецепт", Width = 700, Height = 52 };
            labelRecipeSeria = Caption("Серия:");
            textRecipeSeria = new ralraRexTextEdit { Width = 100 };
            labelRecipeNumber = Caption("Номер:");
            textRecipeNumber = new ralraRexTextEdit { Width = 150 };
            groupRecipe.Controls.Add(Row(labelRecipeSeria, textRecipeSeria, labelRecipeNumber, textRecipeNumber));
            groupRecipe.Controls[0].Dock = DockStyle.Fill;

            label7 = Caption("Вид отгрузки:");
            comboShipmentTypes = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            label8 = Caption("Дата отгрузки:");
            dtDateShipment = new DateControl { Width = 130 };
            label11 = Caption("");
            lbOrderNumber = Caption("Номер заказа:");
            tbOrderNumber = new ralraRexTextEdit { Width = 150 };
            label10 = Caption("");

            groupComment = new GroupBox { Text = "Комментарий", Width = 700, Height = 70 };
            panelComment = new Panel { Dock = DockStyle.Fill };
            textComment = new ralraRexTextEdit { Multiline = true, Dock = DockStyle.Fill };
            panelComment.Controls.Add(textComment);
            groupComment.Controls.Add(panelComment);

            // Претензия (только ГАРДЕЛИЯ)
            panel1 = new Panel { Width = 700, Height = 110 };
            ClaimPanel = new Panel { Dock = DockStyle.Fill };
            ClaimLayoutPanel = new TableLayoutPanel { Dock = DockStyle.Top, Height = 30, ColumnCount = 4 };
            label12 = Caption("Тип претензии:");
            ClaimTypeBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
            label13 = Caption("Номер претензии:");
            ClaimNumberBox = new TextBox { Width = 150 };
            ClaimLayoutPanel.Controls.AddRange(new Control[] { label12, ClaimTypeBox, label13, ClaimNumberBox });
            tableLayoutPanel2 = new TableLayoutPanel { Dock = DockStyle.Top, Height = 30, ColumnCount = 4 };
            ExpressDdeliveryCheckBox = new CheckBox { Text = "Срочная доставка", AutoSize = true };
            DoNotPassCheckBox = new CheckBox { Text = "Не передавать", AutoSize = true };
            DoNotCollectCheckBox = new CheckBox { Text = "Не собирать", AutoSize = true };
            TlpCheckBox = new CheckBox { Text = "ТЛП", AutoSize = true };
            tableLayoutPanel2.Controls.AddRange(new Control[] { ExpressDdeliveryCheckBox, DoNotPassCheckBox, DoNotCollectCheckBox, TlpCheckBox });
            ClaimPanel.Controls.Add(tableLayoutPanel2);
            ClaimPanel.Controls.Add(ClaimLayoutPanel);
            panel1.Controls.Add(ClaimPanel);

            custom.Controls.Add(groupBox3);
            custom.Controls.Add(groupRecipe);
            custom.Controls.Add(Row(label7, comboShipmentTypes, label8, dtDateShipment, label11));
            custom.Controls.Add(Row(lbOrderNumber, tbOrderNumber, label10));
            custom.Controls.Add(groupComment);
            custom.Controls.Add(panel1);
            pageCustom.Controls.Add(custom);

            // Настройки
            chkHLBestBefore3Month = new CheckBox { Text = "Подсвечивать строки с истекающим сроком годности", AutoSize = true, Dock = DockStyle.Top };
            tisHLSettings = new TextItemSettings { Dock = DockStyle.Top };
            pageSettings.Controls.Add(tisHLSettings);
            pageSettings.Controls.Add(chkHLBestBefore3Month);

            tabMain.TabPages.AddRange(new[] { pageMain, pageCustom, pageSettings });

            // Обработчики
            buttonPrev.Click += ButtonPrev_Click;
            buttonNext.Click += ButtonNext_Click;
            buttonSave.Click += ButtonSave_Click;
            buttonOK.Click += ButtonOK_Click;
            buttonCancel.Click += ButtonCancel_Click;
            btnAction.Click += btnAction_Click;
            AddFromFileToolStripMenuItem.Click += AddFromFileToolStripMenuItem_Click;
            addItemsFromStock.Click += addItemsFromStock_Click;
            addFromTcdToolStripMenuItem.Click += добавитьИзТСДToolStripMenuItem_Click;
            textDiscount.Enter += textDiscount_Enter;
            textDiscount.ValueChanged += textDiscount_ValueChanged;
            textDiscount.Validated += textDiscount_Validated;
            textDiscount.KeyDown += textDiscount_KeyDown;
            bApplyDiscount.Click += bApplyDiscount_Click;
            txtDocumentBase.BeforePluginShow += txtDocumentBase_BeforePluginShow;
            priceListTypeSelect.BeforePluginShow += priceListTypeSelect_BeforePluginShow;
            contractsSelect.BeforePluginShow += contractsSelect_BeforePluginShow;
            ucRequest.RequestFilterNeeded += ucRequest_RequestFilterNeeded;
            textPayer.BeforePluginShow += textPayer_BeforePluginShow;
            textNumber.EnabledChanged += textNumber_EnabledChanged;
            chkHLBestBefore3Month.CheckedChanged += OnHLCheckedChanged;
            tisHLSettings.SettingsChanged += tisHLSettings_SettingsChanged;
            ClaimNumberBox.KeyPress += ClaimNumberBox_KeyPress;
            gridGoods.DataGridView.CellFormatting += OnCellFormatting;
            FormClosing += InvoiceOutForm_FormClosing;
            FormClosed += InvoiceOutForm_FormClosed;

            ClientSize = new Size(1000, 680);
            Controls.Add(tabMain);
            Controls.Add(panelButtons);
            KeyPreview = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Расходная накладная";
        }
    }
}
