/*
 * Asks for a goods quantity in a small modal dialog and, on Enter, optionally checks it against
 * stock for a lot before accepting it. The static ShowForm overloads first check an operation
 * permission, then build the form, show it and return the entered quantity. When permission is
 * refused without an exception, they return the original quantity instead. The constructor records
 * the starting quantity, and ProcessCmdKey asks STOCK_DETAIL_BL for stock only when
 * QuantityValidate is set and the value has changed. TextChanged flags invalid values, and Enter
 * is ignored while that error is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.Controls;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasherNew
{
    public class FrmQuantity : BaseFocusedForm, IFrmQuantity
    {
        /// <summary>
        /// Starting quantity set through Quantity. Enter compares the typed value with it, so
        /// confirming an unchanged quantity skips the stock query.
        /// </summary>
        decimal _oldValue = 0;
        private System.ComponentModel.IContainer components;
        protected ErrorProvider errorProvider;
        protected NumericTextBox txtQuantity;
        #region --Свойства--
        /// <summary>
        /// Starts as the value passed in and is replaced by the stock query's result on Enter;
        /// ShowForm&lt;T&gt; returns it only when the dialog ends with OK.
        /// </summary>
        public decimal Accessible { get;  protected set; }
        public decimal Quantity
        {
            get
            {
                return txtQuantity.Value;
            }

            protected set
            {
                // Recording the value here, not only in the text box, is what makes an unchanged
                // quantity count as unchanged in ProcessCmdKey.
                _oldValue = value;
                txtQuantity.Value = value;
            }
        }
        /// <summary>
        /// Null means the value must be above zero. A value means the entry must be at least that
        /// amount, so a minimum of 0 lets 0 through while a null minimum rejects it.
        /// </summary>
        public decimal? MinQuantity { get; private set; }
        protected Guid IdLotGlobal { get; set; }
        public bool QuantityValidate { get; set; }
        #endregion
        #region --Переменные
        protected Guid IdChequeGlobal { get; set; }
        /// <summary>
        /// Признак весового товара
        /// </summary>
        protected bool IsWeight { get; private set; }
        #endregion

        #region --Конструкторы--
        /// <summary>
        /// Passes an accessible amount of 0; the real amount is only known after the stock query on
        /// Enter.
        /// </summary>
        public FrmQuantity(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity, decimal? minQuantity)
            : this(idChequeGlobal, idLotGlobal, quantity, 0m, minQuantity)
        {
        }
        public FrmQuantity(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity, decimal accessible, decimal? minQuantity, bool isWeight = false)
        {
            // Set to true here, while the parameterless constructor leaves it false, so only forms
            // built with lot data check stock by default.
            QuantityValidate = true;
            InitializeComponent();
            IsWeight = isWeight;
            if (isWeight)
            {
                // Weight goods take three decimal places; other goods keep the designer's
                // whole-number entry.
                txtQuantity.DecimalDigitCount = 3;
            }
            Controls.Remove(stpMain);
            IdChequeGlobal = idChequeGlobal;
            IdLotGlobal = idLotGlobal;
            Quantity = quantity;
            Accessible = accessible;
            MinQuantity = minQuantity;
        }
        public FrmQuantity()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Uses Guid.Empty as the cheque, so Enter only reads the accessible amount and never
        /// reserves.
        /// </summary>
        public FrmQuantity(Guid idLotGlobal, decimal quantity, decimal minQuantity)
            : this(Guid.Empty, idLotGlobal, quantity, minQuantity)
        {

        }
        #endregion
        #region --Методы для вызова окна--
        /// <summary>
        /// Показывает окно с параметрами
        /// </summary>
        /// <typeparam name="T">Тип окна наследник FrmQuantity</typeparam>
        /// <param name="idChequeGlobal">Идентификатор чека</param>
        /// <param name="idLotGlobal">Идентификатор партии</param>
        /// <param name="quantity">Количество</param>
        /// <param name="accessible">Доступное количество</param>
        /// <param name="goodsName">Имя товара</param>
        /// <param name="minQuantity">Минимально допустимое количество</param>
        /// <param name="isWeight">Признак того, что товар весовой</param>
        /// <param name="quantityValidate">Признак необходимости проверки количества. True - необходима проверка</param>
        /// <param name="checkPermission">Призна того, что необходимо проверить разрешение операции</param>
        /// <param name="throwException">Признак необходимости выбрасывания исключения</param>
        /// <returns>Кортеж из введённого количества (null, если окно закрыто без подтверждения) и доступного количества</returns>
        public static Tuple<decimal?, decimal> ShowForm<T>(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity, decimal accessible, string goodsName, decimal? minQuantity, bool isWeight = false, bool quantityValidate = true, bool checkPermission = false, bool throwException = false, string courseDose = null)
            where T : FrmQuantity
        {
            decimal? resultQuantity = null;
            decimal resultAccess = accessible;
            // The message text is passed only when the permission check may throw, so it appears
            // only in that exception.
            var message = throwException ? "Изменение количества при добавлении товара в чек" : null;
            if (!checkPermission || OperationPermissionManager.OperationPermitionIsAllowed(ArmSecurityOperation.StockListDetailReserv, throwException, message, idLotGlobal))
            {
                // Only T exactly equal to FrmQuantityTitled gets the titled form with the goods
                // name and course dose; any other T gets a plain FrmQuantity.
                using (FrmQuantity frm = typeof(T) == typeof(FrmQuantityTitled)
                    ?new FrmQuantityTitled(idChequeGlobal, idLotGlobal, quantity, accessible, minQuantity, goodsName, courseDose, isWeight) 
                    : new FrmQuantity(idChequeGlobal, idLotGlobal, quantity, accessible, minQuantity, isWeight))
                {
                    frm.QuantityValidate = quantityValidate;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        resultQuantity = frm.Quantity;
                        resultAccess = frm.Accessible;
                    }
                }
            }
            else
            {
                // A refused permission that did not throw still yields a result: the original
                // quantity, and the accessible amount as passed in.
                resultQuantity = quantity;
            }
            return new Tuple<decimal?, decimal>(resultQuantity, resultAccess);
        }
        /// <summary>
        /// Показифвает окно с количеством
        /// </summary>
        /// <param name="idChequeGlobal">Идентификатор чека</param>
        /// <param name="idLotGlobal">Идентификатор партии</param>
        /// <param name="quantity">Количество</param>
        public static decimal? ShowForm(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity, decimal? minQuantity, bool checkPermission = false, bool throwException = false, bool checkAcessible = true)
        {
            decimal? ret = null;
            if (!checkPermission || OperationPermissionManager.OperationPermitionIsAllowed(ArmSecurityOperation.StockListDetailReserv, throwException, null, idLotGlobal))
            {
                using (var frm = new FrmQuantity(idChequeGlobal, idLotGlobal, quantity, minQuantity))
                {
                    frm.QuantityValidate = checkAcessible;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        ret = frm.Quantity;
                    }
                }
            }
            else
            {
                ret = quantity;
            }
            return ret;
        }

        /// <summary>
        /// Окно количества для строки документа-основания (без чека): для интернет-заказа разрешение
        /// операции не спрашивается; по заявке и для группы товара количество не сверяется с
        /// доступным остатком партии.
        /// </summary>
        public static decimal? ShowForm(Guid idChequeGlobal, Guid idLotGlobal, decimal quantity, bool isByRequest, bool isGroup, bool isInternetOrder)
        {
            // Passes no minimum, so the entered value must be above zero. Internet orders skip the
            // permission check, and goods requested by request or a group skip the stock check.
            return ShowForm(idChequeGlobal, idLotGlobal, quantity, null, checkPermission: !isInternetOrder, throwException: false,
                checkAcessible: !isByRequest && !isGroup);
        }
        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Return:
                    // Enter does nothing while TextChanged has flagged the value, so an invalid
                    // quantity cannot close the dialog.
                    if (errorProvider.GetError(txtQuantity) == string.Empty)
                    {
                        if (QuantityValidate == true && _oldValue != txtQuantity.Value)
                        {
                            var stockDetailBl = new STOCK_DETAIL_BL();
                            // With a cheque, Reserve is called with the new quantity and its
                            // result is taken as the accessible amount. Without a cheque, only the
                            // lot's accessible amount is read.
                            Accessible = IdChequeGlobal == Guid.Empty ? stockDetailBl.GetAccessible(IdLotGlobal, Guid.Empty) : stockDetailBl.Reserve(IdLotGlobal, txtQuantity.Value, IdChequeGlobal);
                            // Equality is enough: with 5 accessible, entering 5 closes with OK,
                            // while entering 6 raises an error showing 5. Weight goods show that
                            // amount with three decimals, other goods with none.
                            if (Accessible >= txtQuantity.Value)
                            {
                                DialogResult = DialogResult.OK;
                                break;
                            }
                            else
                            {
                                // Selecting the text first means the next digits typed replace the
                                // rejected value; DialogResult is not set, so the form stays open.
                                txtQuantity.SelectAll();
                                throw new Exception(string.Format("Недостаточно товара на складе. Доступно {0}.", Accessible.FormatDecimal(IsWeight ? 3 : 0)));
                            }
                        }
                        else
                        {
                            DialogResult = DialogResult.OK;
                        }
                    }
                    break;
                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
                default:
                    // Keys received while another window has focus are redirected: the text box is
                    // focused and the same message is posted to it, so typing still lands in the
                    // quantity field.
                    if ((msg.HWnd != txtQuantity.Handle))
                    {
                        txtQuantity.Focus();
                        PostMessage(txtQuantity.Handle, msg.Msg, msg.WParam, msg.LParam);
                    }
                    break;
            }
            // The base handler runs for every key, including Return and Escape, and its result is
            // what this method returns.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region --Обработчики событий--
        private void TxtQuantity_TextChanged(object sender, EventArgs e)
        {
            // Both conditions must hold: without a minimum the value must be positive, and with
            // one it must not be below it. For example, a minimum of 2 rejects 1 and accepts 2.
            if ((MinQuantity != null || txtQuantity.Value > 0)
                && (MinQuantity == null || MinQuantity.Value <= txtQuantity.Value))
            {
                errorProvider.SetError(txtQuantity, string.Empty);
            }
            else
            {
                errorProvider.SetError(txtQuantity, "Неверное значение");
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(FrmQuantity));
            errorProvider = new ErrorProvider(components);
            txtQuantity = new NumericTextBox();
            ((ISupportInitialize)errorProvider).BeginInit();
            SuspendLayout();
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // txtQuantity
            // 
            txtQuantity.DecimalDigitCount = 0;
            txtQuantity.Dock = DockStyle.Fill;
            txtQuantity.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            txtQuantity.Location = new Point(5, 5);
            txtQuantity.MaxValue = decimal.MaxValue;
            txtQuantity.Name = "txtQuantity";
            txtQuantity.NumericDigitCount = 10;
            txtQuantity.Size = new Size(184, 29);
            txtQuantity.TabIndex = 3;
            txtQuantity.Text = "0";
            txtQuantity.TextAlign = HorizontalAlignment.Right;
            txtQuantity.Value = 0m;
            txtQuantity.TextChanged += new EventHandler(TxtQuantity_TextChanged);
            // 
            // FrmQuantity
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(194, 37);
            Controls.Add(txtQuantity);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Margin = new Padding(5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmQuantity";
            Padding = new Padding(5, 5, 5, 0);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Количество";
            Controls.SetChildIndex(txtQuantity, 0);
            ((ISupportInitialize)errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #region --IFrmQuantity
        /// <summary>
        /// Explicit interface member that forwards to the form's own modal ShowDialog, so callers
        /// holding IFrmQuantity get the same DialogResult.
        /// </summary>
        System.Windows.Forms.DialogResult IFrmQuantity.ShowDialog()
        {
            return ShowDialog();
        }
        #endregion
    }
}
