/*
 * Filter panel for a marketing bonus view. It collects a period, a contractor, and goods, producer
 * and legal-name text, hands them to the host as positional filter values, and shows bonus totals
 * and a data freshness time read from the database. The host calls Initialize first, which stores
 * the plugin form and seeds the period from dateFrom and dateTo. GetValues builds the filter list
 * and also caches the legal-name pattern in a field that RefreshData later sends to the stored
 * procedure, so RefreshData uses whatever the last GetValues call produced. Changing the period or
 * contractor, or pressing Enter in a text box, asks the host form to refresh.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.MarketContractFD
{
    public class FilterMarketing : UserControl, IPluginComponent, IDataSourceFilterValues
    {
        private MetaComponent component;
        private IPluginForm form;
        private string LegalName;
        private IContainer components;
        private ToolTip toolTip;
        private MetaData.Core.TextBoxEx textGoodsName;
        private Label lGoodsName;
        private Label label1;
        private MetaData.Core.TextBoxEx textProducer;
        private Label label2;
        private MetaData.Core.TextBoxEx textLegalName;
        private Label label3;
        private Label lDrugstore;
        private Label labelPeriod;
        private ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect selectContractor;
        private MetaData.Controls.UCSmartPeriod period;
        private Label labelCaptionBonusPlan;
        private Label labelCaptionBonusForecast;
        private Label labelCaptionBonusFact;
        private Label labelBonusPlan;
        private Label labelBonusForecast;
        private Label labelBonusFact;
        private Label labelBonusPlanPercent;
        private Label labelCaptionBonusPlanPercent;
        private Label labelActualDataDT;
        private Label labelActualDataDTValue;
        /// <summary>
        /// Seed values for the period control, read only in Initialize; both default to the
        /// construction time, so setting DateFrom or DateTo after Initialize does not change the
        /// period shown.
        /// </summary>
        private DateTime dateFrom = System.DateTime.Now;
        private DateTime dateTo = System.DateTime.Now;

        public FilterMarketing()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent because the period control only exists from
            // then on; ValueChanged still ignores these events until Initialize has stored the
            // form.
            period.ValueChanged += new System.EventHandler(this.period_ValueChanged);
        }

        public System.DateTime DateFrom
        {
            get
            {
                return dateFrom;
            }
            set
            {
                dateFrom = value;
            }
        }

        public System.DateTime DateTo
        {
            get { return dateTo; }
            set { dateTo = value; }
        }

        public void DefaultValues()
        {
            period.DateFrom = System.DateTime.Now;
            period.DateTo = System.DateTime.Now;
            selectContractor.Text = "";
            textGoodsName.Text = "";
            textProducer.Text = "";
            textLegalName.Text = "";
        }

        /// <summary>
        /// Returns six values in a fixed order that the host matches by position: date from, date
        /// to, goods pattern, producer pattern, contractor IdGlobal, legal-name pattern.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
            ArrayList values = new ArrayList();
            values.Add(period.DateFrom);
            values.Add(period.DateTo);
            string GoodsName = textGoodsName.Text.Trim();
            // Over-long input is cut before the pattern is built; for example, a 300-character
            // goods name keeps only its first 255 characters.
            if (GoodsName.Length > 256)
            {
                GoodsName = GoodsName.Substring(0, 255);
            }
            values.Add(Utils.LikeFilter(ELikeTextOption.ContainOnlyCaseInsens, GoodsName));
            string Producer = textProducer.Text.Trim();
            if (Producer.Length > 128)
            {
                Producer = Producer.Substring(0, 127);
            }
            values.Add(Utils.LikeFilter(ELikeTextOption.ContainOnlyCaseInsens,Producer));
            values.Add(selectContractor.IdGlobal);
            string LegalName = textLegalName.Text.Trim();
            // Same cut for the legal name with a limit of 510; a 600-character entry keeps its
            // first 509 characters.
            if (LegalName.Length > 255 * 2)
            {
                LegalName = LegalName.Substring(0, 255 * 2 - 1);
            }
            // The field, not only the list, gets the pattern because RefreshData reads it later;
            // the local variable of the same name holds only the trimmed text.
            this.LegalName = Utils.LikeFilter(ELikeTextOption.ContainOnlyCaseInsens,LegalName);
            values.Add(this.LegalName);
            return values;
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            // Storing form enables ValueChanged, which does nothing while form is null.
            form = pluginForm;
            component = metaComponent;
            selectContractor.Text = "";
            selectContractor.IdContractorGroup = 122L;
            period.DateFrom = dateFrom;
            period.DateTo = dateTo;
            this.period.CheckMinDate(pluginForm.MetaPlugin.Mnemocode);
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return component; }
        }

        /// <summary>
        /// Loads bonus totals for the current period, contractor and cached legal-name pattern;
        /// goods and producer text are not sent. Only the first row of the first result table is
        /// used, and when no table or row comes back the four bonus labels keep their previous
        /// text.
        /// </summary>
        public void RefreshData()
        {
            using (SqlDbCommand command = CustomDataService.ExecStoredProc("USP_GARRONEX_MARKETING_BONUS",
                                              CustomDataService.CreateNullableSqlParameter("@DATE_FROM", SqlDbType.DateTime, period.DateFrom),
                                              CustomDataService.CreateNullableSqlParameter("@DATE_TO", SqlDbType.DateTime, period.DateTo),
                                              CustomDataService.CreateNullableSqlParameter("@GUID_STORE", SqlDbType.UniqueIdentifier, selectContractor.IdGlobal),
                                              CustomDataService.CreateNullableSqlParameter("@LEGAL_NAME", SqlDbType.VarChar, LegalName)))
            {
                using (DataSet dataSet = command.AsDataSet())
                {
                    if (dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                    {
                        DataTable result = dataSet.Tables[0];
                        // N2 gives two decimals with the current culture's group separator, so
                        // 1234.5 becomes 1,234.50 р. under an English culture.
                        labelBonusPlan.Text = string.Format("{0:N2} р.", (result.Rows.Count > 0) ? result.Rows[0]["BONUS_PLAN"] : 0);
                        labelBonusForecast.Text = string.Format("{0:N2} р.", (result.Rows.Count > 0) ? result.Rows[0]["BONUS_FORECAST"] : 0);
                        labelBonusFact.Text = string.Format("{0:N2} р.", (result.Rows.Count > 0) ? result.Rows[0]["BONUS_FACT"] : 0);
                        labelBonusPlanPercent.Text = string.Format("{0:N2}", (result.Rows.Count > 0) ? result.Rows[0]["BONUS_PLAN_PERCENT"] : 0);
                    }
                }
            }

            // дата актуальности данных
            using (SqlDbCommand command = CustomDataService.ExecText("select top 1 VALUE from GARRONEX_VALUES where CODE = 'LAST_EXCHANGE_SUCCESSED'"))
            {
                var obj = command.AsScalar();
                DateTime dateActual = Utils.GetDate(obj);
                // DateTime.MinValue and MaxValue are treated as no usable date, so the label is
                // cleared instead of showing a sentinel timestamp.
                if ((dateActual != DateTime.MinValue) && (dateActual != DateTime.MaxValue))
                {
                    labelActualDataDTValue.Text = dateActual.ToString("dd.MM.yyyy HH:mm:ss");
                }
                else
                {
                    labelActualDataDTValue.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Wired to the three text boxes and to the control itself, so Enter in any of them
        /// triggers a host refresh.
        /// </summary>
        private void Text_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ValueChanged();
            }
        }

        private void period_ValueChanged(object sender, EventArgs e)
        {
            ValueChanged();
        }

        /// <summary>
        /// Every change path goes through here; before Initialize stores the form there is no host
        /// to refresh, so the call is skipped.
        /// </summary>
        private void ValueChanged()
        {
            if (form != null)
            {
                form.RefreshForm();
            }
        }

        private void selectContractor_OnValueChanged(object sender, EventArgs e)
        {
            ValueChanged();
        }

        public bool UseMinDate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Disposing components also disposes the ToolTip, which was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textGoodsName = new ralraRex.MetaData.Core.TextBoxEx();
            this.lGoodsName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textProducer = new ralraRex.MetaData.Core.TextBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.textLegalName = new ralraRex.MetaData.Core.TextBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.lDrugstore = new System.Windows.Forms.Label();
            this.labelPeriod = new System.Windows.Forms.Label();
            this.period = new ralraRex.MetaData.Controls.UCSmartPeriod();
            this.selectContractor = new ralraRex.Dictionary.Client.DictionaryControl.ucContractorSelect();
            this.labelCaptionBonusPlan = new System.Windows.Forms.Label();
            this.labelCaptionBonusForecast = new System.Windows.Forms.Label();
            this.labelCaptionBonusFact = new System.Windows.Forms.Label();
            this.labelBonusPlan = new System.Windows.Forms.Label();
            this.labelBonusForecast = new System.Windows.Forms.Label();
            this.labelBonusFact = new System.Windows.Forms.Label();
            this.labelBonusPlanPercent = new System.Windows.Forms.Label();
            this.labelCaptionBonusPlanPercent = new System.Windows.Forms.Label();
            this.labelActualDataDT = new System.Windows.Forms.Label();
            this.labelActualDataDTValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textGoodsName
            // 
            this.textGoodsName.Location = new System.Drawing.Point(106, 57);
            this.textGoodsName.Name = "textGoodsName";
            this.textGoodsName.Size = new System.Drawing.Size(250, 20);
            this.textGoodsName.TabIndex = 6;
            this.textGoodsName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text_KeyDown);
            // 
            // lGoodsName
            // 
            this.lGoodsName.AutoSize = true;
            this.lGoodsName.Location = new System.Drawing.Point(6, 60);
            this.lGoodsName.Name = "lGoodsName";
            this.lGoodsName.Size = new System.Drawing.Size(41, 13);
            this.lGoodsName.TabIndex = 5;
            this.lGoodsName.Text = "Товар:";
            this.lGoodsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(363, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Производитель:";
            // 
            // textProducer
            // 
            this.textProducer.Location = new System.Drawing.Point(458, 57);
            this.textProducer.Name = "textProducer";
            this.textProducer.Size = new System.Drawing.Size(251, 20);
            this.textProducer.TabIndex = 10;
            this.textProducer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text_KeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(363, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Контрагент:";
            // 
            // textLegalName
            // 
            this.textLegalName.Location = new System.Drawing.Point(458, 33);
            this.textLegalName.Name = "textLegalName";
            this.textLegalName.Size = new System.Drawing.Size(251, 20);
            this.textLegalName.TabIndex = 8;
            this.textLegalName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text_KeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(6, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(759, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "Вознаграждение начисляется при условии выполнения плановой суммы по мероприятию п" +
    "о юридическому лицу";
            // 
            // lDrugstore
            // 
            this.lDrugstore.AutoSize = true;
            this.lDrugstore.Location = new System.Drawing.Point(6, 36);
            this.lDrugstore.Name = "lDrugstore";
            this.lDrugstore.Size = new System.Drawing.Size(46, 13);
            this.lDrugstore.TabIndex = 3;
            this.lDrugstore.Text = "Аптека:";
            this.lDrugstore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPeriod
            // 
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(6, 9);
            this.labelPeriod.Name = "labelPeriod";
            this.labelPeriod.Size = new System.Drawing.Size(48, 13);
            this.labelPeriod.TabIndex = 0;
            this.labelPeriod.Text = "Период:";
            this.labelPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // period
            // 
            this.period.Location = new System.Drawing.Point(56, 7);
            this.period.Name = "period";
            this.period.Size = new System.Drawing.Size(232, 20);
            this.period.TabIndex = 2;
            // 
            // selectContractor
            // 
            this.selectContractor.ContractDate = new System.DateTime(((long)(0)));
            this.selectContractor.ContractorName = "";
            this.selectContractor.ContractType = null;
            this.selectContractor.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.Contain;
            this.selectContractor.FocusAfterSelectEntity = true;
            this.selectContractor.IdContractor = ((long)(0));
            this.selectContractor.IdContractorGroup = ((long)(0));
            this.selectContractor.Location = new System.Drawing.Point(106, 33);
            this.selectContractor.Name = "selectContractor";
            this.selectContractor.Size = new System.Drawing.Size(250, 20);
            this.selectContractor.TabIndex = 4;
            this.selectContractor.UseEnterToOpenPlugin = true;
            this.selectContractor.UseSpaceToOpenPlugin = true;
            this.selectContractor.OnValueChanged += new System.EventHandler(this.selectContractor_OnValueChanged);
            // 
            // labelCaptionBonusPlan
            // 
            this.labelCaptionBonusPlan.AutoSize = true;
            this.labelCaptionBonusPlan.ForeColor = System.Drawing.Color.Blue;
            this.labelCaptionBonusPlan.Location = new System.Drawing.Point(774, 7);
            this.labelCaptionBonusPlan.Name = "labelCaptionBonusPlan";
            this.labelCaptionBonusPlan.Size = new System.Drawing.Size(67, 13);
            this.labelCaptionBonusPlan.TabIndex = 11;
            this.labelCaptionBonusPlan.Text = "Бонус план:";
            // 
            // labelCaptionBonusForecast
            // 
            this.labelCaptionBonusForecast.AutoSize = true;
            this.labelCaptionBonusForecast.ForeColor = System.Drawing.Color.Blue;
            this.labelCaptionBonusForecast.Location = new System.Drawing.Point(774, 30);
            this.labelCaptionBonusForecast.Name = "labelCaptionBonusForecast";
            this.labelCaptionBonusForecast.Size = new System.Drawing.Size(84, 13);
            this.labelCaptionBonusForecast.TabIndex = 12;
            this.labelCaptionBonusForecast.Text = "Бонус прогноз:";
            // 
            // labelCaptionBonusFact
            // 
            this.labelCaptionBonusFact.AutoSize = true;
            this.labelCaptionBonusFact.ForeColor = System.Drawing.Color.Blue;
            this.labelCaptionBonusFact.Location = new System.Drawing.Point(774, 54);
            this.labelCaptionBonusFact.Name = "labelCaptionBonusFact";
            this.labelCaptionBonusFact.Size = new System.Drawing.Size(68, 13);
            this.labelCaptionBonusFact.TabIndex = 13;
            this.labelCaptionBonusFact.Text = "Бонус факт:";
            // 
            // labelBonusPlan
            // 
            this.labelBonusPlan.AutoSize = true;
            this.labelBonusPlan.ForeColor = System.Drawing.Color.Blue;
            this.labelBonusPlan.Location = new System.Drawing.Point(847, 7);
            this.labelBonusPlan.Name = "labelBonusPlan";
            this.labelBonusPlan.Size = new System.Drawing.Size(25, 13);
            this.labelBonusPlan.TabIndex = 14;
            this.labelBonusPlan.Text = "0 р.";
            // 
            // labelBonusForecast
            // 
            this.labelBonusForecast.AutoSize = true;
            this.labelBonusForecast.ForeColor = System.Drawing.Color.Blue;
            this.labelBonusForecast.Location = new System.Drawing.Point(864, 30);
            this.labelBonusForecast.Name = "labelBonusForecast";
            this.labelBonusForecast.Size = new System.Drawing.Size(25, 13);
            this.labelBonusForecast.TabIndex = 15;
            this.labelBonusForecast.Text = "0 р.";
            // 
            // labelBonusFact
            // 
            this.labelBonusFact.AutoSize = true;
            this.labelBonusFact.ForeColor = System.Drawing.Color.Blue;
            this.labelBonusFact.Location = new System.Drawing.Point(847, 54);
            this.labelBonusFact.Name = "labelBonusFact";
            this.labelBonusFact.Size = new System.Drawing.Size(25, 13);
            this.labelBonusFact.TabIndex = 16;
            this.labelBonusFact.Text = "0 р.";
            // 
            // labelBonusPlanPercent
            // 
            this.labelBonusPlanPercent.AutoSize = true;
            this.labelBonusPlanPercent.ForeColor = System.Drawing.Color.Blue;
            this.labelBonusPlanPercent.Location = new System.Drawing.Point(864, 77);
            this.labelBonusPlanPercent.Name = "labelBonusPlanPercent";
            this.labelBonusPlanPercent.Size = new System.Drawing.Size(13, 13);
            this.labelBonusPlanPercent.TabIndex = 18;
            this.labelBonusPlanPercent.Text = "0";
            // 
            // labelCaptionBonusPlanPercent
            // 
            this.labelCaptionBonusPlanPercent.AutoSize = true;
            this.labelCaptionBonusPlanPercent.ForeColor = System.Drawing.Color.Blue;
            this.labelCaptionBonusPlanPercent.Location = new System.Drawing.Point(774, 77);
            this.labelCaptionBonusPlanPercent.Name = "labelCaptionBonusPlanPercent";
            this.labelCaptionBonusPlanPercent.Size = new System.Drawing.Size(81, 13);
            this.labelCaptionBonusPlanPercent.TabIndex = 17;
            this.labelCaptionBonusPlanPercent.Text = "Бонус план, %:";
            // 
            // labelActualDataDT
            // 
            this.labelActualDataDT.AutoSize = true;
            this.labelActualDataDT.Location = new System.Drawing.Point(363, 9);
            this.labelActualDataDT.Name = "labelActualDataDT";
            this.labelActualDataDT.Size = new System.Drawing.Size(127, 13);
            this.labelActualDataDT.TabIndex = 19;
            this.labelActualDataDT.Text = "Актуальные данные на:";
            this.labelActualDataDT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelActualDataDTValue
            // 
            this.labelActualDataDTValue.AutoSize = true;
            this.labelActualDataDTValue.Location = new System.Drawing.Point(496, 9);
            this.labelActualDataDTValue.Name = "labelActualDataDTValue";
            this.labelActualDataDTValue.Size = new System.Drawing.Size(0, 13);
            this.labelActualDataDTValue.TabIndex = 20;
            this.labelActualDataDTValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FilterMarketing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelActualDataDTValue);
            this.Controls.Add(this.labelActualDataDT);
            this.Controls.Add(this.labelBonusPlanPercent);
            this.Controls.Add(this.labelCaptionBonusPlanPercent);
            this.Controls.Add(this.labelBonusFact);
            this.Controls.Add(this.labelBonusForecast);
            this.Controls.Add(this.labelBonusPlan);
            this.Controls.Add(this.labelCaptionBonusFact);
            this.Controls.Add(this.labelCaptionBonusForecast);
            this.Controls.Add(this.labelCaptionBonusPlan);
            this.Controls.Add(this.period);
            this.Controls.Add(this.selectContractor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textLegalName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textProducer);
            this.Controls.Add(this.lGoodsName);
            this.Controls.Add(this.textGoodsName);
            this.Controls.Add(this.lDrugstore);
            this.Controls.Add(this.labelPeriod);
            this.Name = "FilterMarketing";
            this.Size = new System.Drawing.Size(912+36, 96);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
