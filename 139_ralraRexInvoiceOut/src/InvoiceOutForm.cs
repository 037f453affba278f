/*
 * Declares the controls and state of a Windows Forms form that also implements IObject and
 * IKizView<INVOICE_OUT_ITEM>, and releases its component container on disposal. Most controls
 * carry a ControlName attribute with a display name in the same words as their summary comments.
 * The fields after the controls hold the invoice being edited, its context, edit mode, claim
 * types, reserve feature and several flags. Two readonly fields, the KIZ controller and
 * isGardelia, are fixed once the form is constructed. Dispose disposes the component container
 * before delegating to the base form.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ralraRex.ClaimType.BusinessObjects;
using ralraRex.Client.Core.Controls;
using ralraRex.Common;
using ralraRex.Controls;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Interfaces;
using ralraRex.InvoiceOut.Bill.New.Client;
using ralraRex.Kiz.Extensions;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.MetaData.Interfaces;
using ralraRex.Request.BusinessObjects;
using ralraRex.Request.Client;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Contracts.Client;
using ralraRex.MetaData.Controls;
using ralraRex.MetaData.TabOrder;
using ralraRex.SupplierDataCheck;
using ralraRex.RegistratorWrapper;

namespace ralraRex.InvoiceOut
{
    public partial class InvoiceOutForm : Form, IObject, IKizView<INVOICE_OUT_ITEM>
    {
        /// <summary>
        /// Container for non-control components owned by the form; it is released only in Dispose
        /// and may be null if nothing was ever assigned to it.
        /// </summary>
        private IContainer components;

        #region Закладки

        /// <summary>
        /// Закладки контролы
        /// </summary>
        [ControlName("Закладки")]
        private TabControl tabMain;

        /// <summary>
        /// Закладка: Главная
        /// </summary>
        [ControlName("Главная")]
        private TabPage pageMain;

        /// <summary>
        /// Закладка: Дополнительно
        /// </summary>
        [ControlName("Дополнительно")]
        private TabPage pageCustom;

        /// <summary>
        /// Закладка: Настройки
        /// </summary>
        [ControlName("Закладка: Настройки")]
        private TabPage pageSettings;

        #endregion Закладки

        #region Панели

        /// <summary>
        /// Панель: Кнопки
        /// </summary>
        [ControlName("Панель: Кнопки")]
        private Panel panelButtons;

        /// <summary>
        /// Панель: Суммы
        /// </summary>
        [ControlName("Панель: Суммы")]
        private Panel panelTotal;

        /// <summary>
        /// Панель: Кому
        /// </summary>
        [ControlName("Панель: Кому")]
        private GroupBox groupTo;

        /// <summary>
        /// Панель: Комментарий
        /// </summary>
        [ControlName("Панель: Комментарий")]
        private GroupBox groupComment;

        /// <summary>
        /// Панель: От кого
        /// </summary>
        [ControlName("Панель: От кого")]
        private GroupBox groupFrom;

        /// <summary>
        /// group: подсветка
        /// </summary>
        [ControlName("Группа: подсветка")]
        private GroupBox groupBox3;

        /// <summary>
        /// Unlike the other panels, this group box has no ControlName attribute, so it gets no
        /// display name through that attribute.
        /// </summary>
        private GroupBox groupDoc;

        #endregion Панели

        #region Кнопки

        /// <summary>
        /// Кнопка: Предыдущий
        /// </summary>
        [ControlName("Кнопка: Предыдущий")]
        private Button buttonPrev;

        /// <summary>
        /// Кнопка: Печать
        /// </summary>
        [ControlName("Кнопка: Печать")]
        private ActionsButton buttonPrint;

        /// <summary>
        /// Кнопка: OK
        /// </summary>
        [ControlName("Кнопка: OK")]
        private Button buttonOK;

        /// <summary>
        /// Кнопка: Сохранить
        /// </summary>
        [ControlName("Кнопка: Сохранить")]
        private Button buttonSave;

        /// <summary>
        /// Кнопка: Следующий
        /// </summary>
        [ControlName("Кнопка: Следующий")]
        private Button buttonNext;

        /// <summary>
        /// Кнопка: Отмена
        /// </summary>
        [ControlName("Кнопка: Отмена")]
        private Button buttonCancel;

        /// <summary>
        /// Кнопка: Действия
        /// </summary>
        [ControlName("Кнопка: Действия")]
        private Button btnAction;

        /// <summary>
        /// Context menu strip; the ToolStripMenuItem fields below are separate fields and are not
        /// shown being attached to it here.
        /// </summary>
        private ContextMenuStrip actionStrip;

        /// <summary>
        /// The identifier is written in Cyrillic letters, which C# identifiers allow; other code
        /// must use this exact name.
        /// </summary>
        private ToolStripMenuItem добавитьИзТСДToolStripMenuItem;

        #endregion Кнопки

        #region Таблицы

        /// <summary>
        /// Таблица: Строки РН
        /// </summary>
        [ControlName("Таблица: Строки РН")]
        private TableEditorControl gridGoods;

        #endregion Таблицы

        #region Текстовые поля

        /// <summary>
        /// Текст: Сумма розн. с НДС
        /// </summary>
        [ControlName("Текст: Сумма розн. с НДС")]
        private TextBox textRetVatSum;

        /// <summary>
        /// Текст: Сумма пост. с НДС
        /// </summary>
        [ControlName("Текст: Сумма пост. с НДС")]
        private TextBox textSupVatSum;

        /// <summary>
        /// Текст: Сумма НДС розн.
        /// </summary>
        [ControlName("Текст: Сумма НДС розн.")]
        private TextBox textVatRetSum;

        /// <summary>
        /// Текст: Сумма розн. без НДС
        /// </summary>
        [ControlName("Текст: Сумма розн. без НДС")]
        private TextBox textRetSum;

        /// <summary>
        /// Текст: Скидка
        /// </summary>
        [ControlName("Текст: Скидка")]
        private ralraRexNumericBox textDiscount;

        /// <summary>
        /// Текст: Процент скидки
        /// </summary>
        [ControlName("Текст: Процент скидки")]
        private TextBox textDiscountProc;

        /// <summary>
        /// Текст: Сумма опт без НДС
        /// </summary>
        [ControlName("Текст: Сумма опт без НДС")]
        private TextBox textSupSum;

        /// <summary>
        /// Текст: Сумма скидки
        /// </summary>
        [ControlName("Текст: Сумма скидки")]
        private TextBox textDiscountSum;

        /// <summary>
        /// This text field and the two after it use the ralraRexTextEdit control type rather than a
        /// plain TextBox, and carry no ControlName attribute.
        /// </summary>
        private ralraRexTextEdit textComment;

        private ralraRexTextEdit textRecipeSeria;

        private ralraRexTextEdit textRecipeNumber;


        #endregion Текстовые поля

        #region Метки

        /// <summary>
        /// Label: Номер
        /// </summary>
        private Label labelNumber;

        /// <summary>
        /// Label: Дата
        /// </summary>
        private Label labelDate;
        /// <summary>
        /// These four labels sit next to the sum text boxes of the same names but have no
        /// ControlName attributes.
        /// </summary>
        private Label labelRetSum;
        private Label labelVatRetSum;
        private Label labelRetVatSum;
        private Label labelSupVatSum;

        private Label labelContractorTo;

        /// <summary>
        /// Флаг: Наличные
        /// </summary>
        [ControlName("Флаг: Наличные")]
        private CheckBox checkCash;

        private Label label5;

        private Label labelDiscount;

        private Label label2;

        private Label label1;

        private Label label3;

        private Label label4;

        #endregion Метки

        #region Выборки

        /// <summary>
        /// Выбор: Документ заказ
        /// </summary>
        private RequestSelect ucRequest;

        /// <summary>
        /// Выбор: Документ основание
        /// </summary>
        [ControlName("Выбор: Документ основание")]
        private BaseDocumentSelect txtDocumentBase;

        /// <summary>
        /// Выбор: Склад от кого
        /// </summary>
        [ControlName("Выбор: Склад от кого")]
        private StoreContractor storeContractor;
        /// <summary>
        /// Declared inside the selection region although it is a plain label.
        /// </summary>
        private Label label6;

        /// <summary>
        /// From Contract
        /// </summary>
        private ucContract contractsSelect;

        #endregion Выборки

        #region Даты

        /// <summary>
        /// Дата: Дата РН
        /// </summary>
        [ControlName("Дата: Дата РН")]
        private DateControl dateInvoiceOut2;

        #endregion Даты

        /// <summary>
        /// Checkbox without a ControlName attribute, unlike the highlight checkbox that follows.
        /// </summary>
        private CheckBox chIsSupplier;

        /// <summary>
        /// Флаг: подвечивать строки с истек. сроком годности
        /// </summary>
        [ControlName("Флаг: подвечивать строки с истек. сроком годности")]
        private CheckBox chkHLBestBefore3Month;

        /// <summary>
        /// Настройка подсветки
        /// </summary>
        [ControlName("Настройка подсветки")]
        private TextItemSettings tisHLSettings;

        /// <summary>
        /// Кнопка: Применить скидку
        /// </summary>
        [ControlName("Кнопка: Применить скидку")]
        private Button bApplyDiscount;

        /// <summary>
        /// Подбор товара
        /// </summary>
        [ControlName("Подбор товара")]
        private ralraRexSearchPanel searchPanel;

        private Panel searchPanelContainer;

        private PriceListTypeSelect priceListTypeSelect;

        private MetaPluginDictionarySelectControl textContractorTo;

        private InvoiceOutProcContext _context;

        private TextBox textNumber;

        /// <summary>
        /// Plain bool flags default to false until some code sets them.
        /// </summary>
        private bool _discountChanged;

        private bool _discountChanging;

        private bool _duplicateBillDate;

        /// <summary>
        /// The type is written with its full namespace, so it resolves to that type even if another
        /// imported namespace declares an EEditMode as well.
        /// </summary>
        private ralraRex.MetaData.Core.EEditMode _editModeInit;

        private GridController _gridParent;

        /// <summary>
        /// Reference fields without initializers start as null, so code reading the current invoice
        /// before it is assigned must expect null.
        /// </summary>
        private INVOICE_OUT _invoiceOut;

        /// <summary>
        /// The list has no initializer and is null until assigned; code enumerating it must handle
        /// that case.
        /// </summary>
        private List<CLAIM_TYPE> _claimTypes;

        private DocumentReserveFeatureForInvoiceOut _reserve;

        private string _xmlLoggerContext;

        /// <summary>
        /// Nullable bool, so the field can hold a third value, null, besides true and false; any
        /// reader has to handle null explicitly.
        /// </summary>
        private bool? _showEditWindowOnBarcodeScan;

        private bool _usePaymentDelay;

        private string _contractorType;

        private GroupBox groupRecipe;

        private Label labelRecipeSeria;

        private Label labelRecipeNumber;

        private Panel panelComment;
        

        #region Срок годности документа

        private MaskedTextBox maskAuthNum;

        #endregion Срок годности документа

        #region Форма документа

        private Label label10;

        private Label label9;

        private Label lAuthNum;

        private ralraRexTextEdit textAuthValidPeriod;

        private Label labelAuthNum;

        private ralraRexDateTimePicker dateAuth;

        private ralraRexTextEdit textDocNum;

        private Label labelDocNum;

        private ralraRexDateTimePicker dateDocNum;

        #endregion Форма документа

        #region Плательщик

        private Label labelPayer;

        private MetaPluginDictionarySelectControl textPayer;

        private Label labelDatePayer;

        private DateControl datePayer;

        #endregion Плательщик

        #region Ручной ввод накладной

        private Label label7;

        private ComboBox comboShipmentTypes;

        #endregion Ручной ввод накладной

        private Label label8;

        private Label label11;

        private DateControl dtDateShipment;
        /// <summary>
        /// Readonly, so the controller can be set only in a field initializer or constructor and
        /// remains the same instance for the form's lifetime. Its item type matches the
        /// IKizView&lt;INVOICE_OUT_ITEM&gt; interface the form implements.
        /// </summary>
        private readonly KizController<INVOICE_OUT_ITEM> _kizController;
        private ToolStripMenuItem AddFromFileToolStripMenuItem;
        private Label lbOrderNumber;
        private ralraRexTextEdit tbOrderNumber;

        private ToolStripMenuItem addItemsFromStock;
        private ToolTip toolTip;

        /// <summary>
        /// A decimal field that is zero until first assigned.
        /// </summary>
        private decimal _qtyBeforeEdit;
        private Panel panel1;
        private Panel ClaimPanel;
        private TableLayoutPanel tableLayoutPanel2;
        private CheckBox ExpressDdeliveryCheckBox;
        private CheckBox DoNotPassCheckBox;
        private CheckBox DoNotCollectCheckBox;
        private CheckBox TlpCheckBox;
        private TableLayoutPanel ClaimLayoutPanel;
        private Label label12;
        private Label label13;
        private TextBox ClaimNumberBox;
        private ComboBox ClaimTypeBox;
        /// <summary>
        /// Readonly flag, fixed at construction and never changed afterwards.
        /// </summary>
        private readonly bool isGardelia;

        /// <summary>
        /// Standard Windows Forms dispose override. The disposing flag is true when called through
        /// Dispose() and false from a finalizer, and managed components are released only in the
        /// true case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form that never received a component container. Without it,
            // disposing would throw a NullReferenceException.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs on both paths, so the base Form still releases its window handle and, when
            // disposing, its child controls.
            base.Dispose(disposing);
        }
    }
}
