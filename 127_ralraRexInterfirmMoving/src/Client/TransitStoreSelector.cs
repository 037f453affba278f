/*
 * A WinForms control for picking a main store and a transit store. Each store is chosen through
 * its own StoreContractor helper, and the chosen contractor and store code and name are copied
 * into read-only text boxes. The helpers' ValueChanged events drive the flow. A new main store
 * clears the transit helper, hands it the main contractor's id, enables the transit button and
 * applies the transit default. DocumentTypeId and IsSender are forwarded to both helpers, so set
 * them before any selection. With UseContractorFilter on, both select buttons use the contractor
 * from LoadContractor.
 */
using System;
using System.Windows.Forms;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.InterfirmMoving.Client
{
    public class TransitStoreSelector : UserControl
    {
        #region Поля

        /// <summary>
        /// Created once in the constructor; its ValueChanged fills the top two rows and resets the
        /// transit helper.
        /// </summary>
        private readonly StoreContractor _storeMain;
        private readonly StoreContractor _storeTransit;
        private int? _documentTypeId;
        private bool? _isSender;
        private System.ComponentModel.IContainer components;
        private TextBox textStore;
        private Label label2;
        private Label label1;
        private TextBox textStoreCode;
        private Button buttonClear;
        private Button buttonSelectMain;
        private TextBox textContractor;
        private Button buttonSelectTransit;
        private TextBox textBoxStoreCodeTransit;
        private Label label3;
        private TextBox textBoxStoreTransit;

        #endregion

        #region Конструктор

		public TransitStoreSelector()
        {
            InitializeComponent();

            HelperStrip.SetImage(buttonClear, "SYS_CLEAR_VALUE");
            HelperStrip.SetImage(buttonSelectMain, "SYS_OPEN_PLUGIN");
            HelperStrip.SetImage(buttonSelectTransit, "SYS_OPEN_PLUGIN");

            _storeMain = new StoreContractor();
            // Without these subscriptions, choices made through the helpers would never reach the
            // text boxes.
            _storeMain.ValueChanged += StoreMainOnValueChanged;

            _storeTransit = new StoreContractor();
            _storeTransit.ValueChanged += StoreTransitOnValueChanged;
        }

        #endregion

        #region Свойства

        public int? DocumentTypeId
        {
            get { return _documentTypeId; }
            set
            {
                _documentTypeId = value;
                _storeMain.DocumentTypeId = value;
                _storeTransit.DocumentTypeId = value;
            }
        }

        /// <summary>
        /// Maps the flag to a pair of check modes: true gives main 1 and transit 4, false gives 2
        /// and 8, null sets both to 0.
        /// </summary>
        public bool? IsSender
        {
            get { return _isSender; }
            set
            {
                _isSender = value;

                if (value == true)
                {
                    _storeMain.StoreTypeCheckMode = 1;
                    _storeTransit.StoreTypeCheckMode = 4;
                }
                else if (value == false)
                {
                    _storeMain.StoreTypeCheckMode = 2;
                    _storeTransit.StoreTypeCheckMode = 8;
                }
                else
                {
                    _storeMain.StoreTypeCheckMode = 0;
                    _storeTransit.StoreTypeCheckMode = 0;
                }
            }
        }

        /// <summary>
        /// Set only by LoadContractor, so it stays 0 until a contractor is loaded; the select
        /// handlers cast it to int.
        /// </summary>
        public long IdContractor { get; private set; }

        public bool UseContractorFilter { get; set; }

        public StoreContractor StoreContractorMain
        {
            get { return _storeMain; }
        }

        public StoreContractor StoreContractorTransit
        {
            get { return _storeTransit; }
        }

        public DataRowItem StoreMain
        {
            get { return _storeMain.Store; }
        }

        public DataRowItem StoreTransit
        {
            get { return _storeTransit.Store; }
        }

        #endregion

        #region Методы

        /// <summary>
        /// Stores the loaded contractor's id and name; the main handler later overwrites
        /// textContractor with the main helper's contractor text.
        /// </summary>
        public void LoadContractor(long idContractor)
        {
            var contractorService = new CONTRACTOR2_BL();
            CONTRACTOR contract = contractorService.Load(idContractor);

            IdContractor = contract.ID_CONTRACTOR;
            textContractor.Text = contract.NAME;
		}

        public void DefaultStores()
        {
            _storeMain.DefaultStore();
            _storeTransit.DefaultStore();
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// A missing contractor or store shows as an empty string, and a missing contractor yields
        /// id 0.
        /// </summary>
        private void StoreMainOnValueChanged(object sender, EventArgs e)
        {
            StoreContractor control = _storeMain;

            string valueText = (control == null || control.Contractor == null) ? string.Empty : control.Contractor.Text;
            textContractor.Text = valueText;

            string valueStoreCode = (control == null || control.Store == null) ? string.Empty : control.Store.Code;
            textStoreCode.Text = valueStoreCode;

			string valueStoreText = (control == null || control.Store == null) ? string.Empty : control.Store.Text;
            textStore.Text = valueStoreText;
        
            long contractorId = (control == null || control.Contractor == null) ? 0 : control.Contractor.Id;

            // очищаем склад транзита
            _storeTransit.ButtonClearClick();

            // With no main contractor this passes 0 rather than null.
            _storeTransit.ContractorId = (int)contractorId;
            // разешаем выбор склада транзита
            buttonSelectTransit.Enabled = true;
            // если есть настройка значения по умолчанию, то выбираем его
            _storeTransit.DefaultStore();
        }

        /// <summary>
        /// Only refreshes the transit row; nothing else depends on the transit choice here.
        /// </summary>
        private void StoreTransitOnValueChanged(object sender, EventArgs e)
        {
            StoreContractor control = _storeTransit;

			string valueStoreCode = (control != null && control.Store != null) ? control.Store.Code : string.Empty;
            textBoxStoreCodeTransit.Text = valueStoreCode;

            string valueStoreText = (control != null && control.Store != null) ? control.Store.Text : string.Empty;
            textBoxStoreTransit.Text = valueStoreText;
        }

        #endregion

        #region Кнопки
        
        private void buttonClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// When the contractor filter is on, the contractor shown came from LoadContractor, so its
        /// text is saved and put back after the helpers are cleared.
        /// </summary>
        public void Clear()
        {
            string contractor = null;

            if (UseContractorFilter)
            {
                contractor = textContractor.Text;
            }

            _storeMain.ButtonClearClick();
            _storeTransit.ButtonClearClick();

            // Disabled after both clears, so it stays off even if the main handler ran during the
            // clear and re-enabled it.
            buttonSelectTransit.Enabled = false;

            if (UseContractorFilter)
            {
                textContractor.Text = contractor;
            }
        }

        /// <summary>
        /// With the filter on, selection is limited to the loaded contractor (0 if none was
        /// loaded); otherwise the limit is removed with null.
        /// </summary>
        private void buttonSelectMain_Click(object sender, EventArgs e)
        {
            if (UseContractorFilter)
            {
                _storeMain.ContractorId = (int)IdContractor;
            }
            else
            {
                _storeMain.ContractorId = null;
            }

            _storeMain.ButtonSelectClick();
        }
        
        private void buttonSelectTransit_Click(object sender, EventArgs e)
        {
            if (UseContractorFilter)
            {
                _storeTransit.ContractorId = (int)IdContractor;
            }
            else
            {
                // Without the filter, the transit choice follows the main store's contractor, or 0
                // when no main contractor is set.
                _storeTransit.ContractorId = _storeMain.Contractor == null ? 0 : (int)_storeMain.Contractor.Id;
            }

            _storeTransit.ButtonSelectClick();
        }

        #endregion
        
        #region Методы - переопределения

        /// <summary>
        /// Releases designer components before the base control disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds three rows: contractor, main store and transit store. The transit button starts
        /// disabled until a main store change enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.textStore = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textStoreCode = new System.Windows.Forms.TextBox();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonSelectMain = new System.Windows.Forms.Button();
            this.textContractor = new System.Windows.Forms.TextBox();
            this.buttonSelectTransit = new System.Windows.Forms.Button();
            this.textBoxStoreCodeTransit = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxStoreTransit = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textStore
            // 
            this.textStore.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textStore.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.textStore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textStore.Location = new System.Drawing.Point(151, 29);
            this.textStore.Multiline = true;
            this.textStore.Name = "textStore";
            this.textStore.ReadOnly = true;
            this.textStore.Size = new System.Drawing.Size(184, 20);
            this.textStore.TabIndex = 17;
            this.textStore.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Аптека:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Склад:";
            // 
            // textStoreCode
            // 
            this.textStoreCode.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.textStoreCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textStoreCode.Location = new System.Drawing.Point(95, 29);
            this.textStoreCode.Name = "textStoreCode";
            this.textStoreCode.ReadOnly = true;
            this.textStoreCode.Size = new System.Drawing.Size(50, 20);
            this.textStoreCode.TabIndex = 14;
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(341, 2);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(28, 21);
            this.buttonClear.TabIndex = 13;
            this.buttonClear.TabStop = false;
            this.buttonClear.Text = "X";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonSelectMain
            // 
            this.buttonSelectMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectMain.Location = new System.Drawing.Point(341, 29);
            this.buttonSelectMain.Name = "buttonSelectMain";
            this.buttonSelectMain.Size = new System.Drawing.Size(28, 21);
            this.buttonSelectMain.TabIndex = 12;
            this.buttonSelectMain.TabStop = false;
            this.buttonSelectMain.Text = "...";
            this.buttonSelectMain.UseVisualStyleBackColor = true;
            this.buttonSelectMain.Click += new System.EventHandler(this.buttonSelectMain_Click);
            // 
            // textContractor
            // 
            this.textContractor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textContractor.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.textContractor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textContractor.Location = new System.Drawing.Point(95, 3);
            this.textContractor.Multiline = true;
            this.textContractor.Name = "textContractor";
            this.textContractor.ReadOnly = true;
            this.textContractor.Size = new System.Drawing.Size(240, 20);
            this.textContractor.TabIndex = 11;
            this.textContractor.TabStop = false;
            // 
            // buttonSelectTransit
            // 
            this.buttonSelectTransit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectTransit.Enabled = false;
            this.buttonSelectTransit.Location = new System.Drawing.Point(341, 56);
            this.buttonSelectTransit.Name = "buttonSelectTransit";
            this.buttonSelectTransit.Size = new System.Drawing.Size(28, 21);
            this.buttonSelectTransit.TabIndex = 12;
            this.buttonSelectTransit.TabStop = false;
            this.buttonSelectTransit.Text = "...";
            this.buttonSelectTransit.UseVisualStyleBackColor = true;
            this.buttonSelectTransit.Click += new System.EventHandler(this.buttonSelectTransit_Click);
            // 
            // textBoxStoreCodeTransit
            // 
            this.textBoxStoreCodeTransit.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.textBoxStoreCodeTransit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxStoreCodeTransit.Location = new System.Drawing.Point(95, 56);
            this.textBoxStoreCodeTransit.Name = "textBoxStoreCodeTransit";
            this.textBoxStoreCodeTransit.ReadOnly = true;
            this.textBoxStoreCodeTransit.Size = new System.Drawing.Size(50, 20);
            this.textBoxStoreCodeTransit.TabIndex = 14;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 58);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Склад транзит:";
            // 
            // textBoxStoreTransit
            // 
            this.textBoxStoreTransit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStoreTransit.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.textBoxStoreTransit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxStoreTransit.Location = new System.Drawing.Point(151, 56);
            this.textBoxStoreTransit.Multiline = true;
            this.textBoxStoreTransit.Name = "textBoxStoreTransit";
            this.textBoxStoreTransit.ReadOnly = true;
            this.textBoxStoreTransit.Size = new System.Drawing.Size(184, 20);
            this.textBoxStoreTransit.TabIndex = 17;
            this.textBoxStoreTransit.TabStop = false;
            // 
            // TransitStoreSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxStoreTransit);
            this.Controls.Add(this.textStore);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxStoreCodeTransit);
            this.Controls.Add(this.textStoreCode);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonSelectTransit);
            this.Controls.Add(this.buttonSelectMain);
            this.Controls.Add(this.textContractor);
            this.Name = "TransitStoreSelector";
            this.Size = new System.Drawing.Size(374, 81);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
