/*
 * Edits a preferential prescription record in a dialog. The Recipe getter reads every control into
 * a BarcodeRecipe through BarcodeRecipe.CreateRecipe, and the setter spreads a recipe back over
 * the same controls. The nested converters translate between the private enums shown in the combo
 * boxes and the string or integer codes the recipe carries. Picking a product goes from the goods
 * text box to a selection dialog that queries the server for matches, and the chosen product then
 * fills the product fields. The OK button raises Confirm without closing the form, so the
 * subscriber reads Recipe, checks it and can mark rejected fields with SetErrors.
 */
using System;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.CommonEx.Controls;
using ralraRex.Hosts;
using ralraRex.MetaData;
using ralraRex.MetaData.Server;

namespace ralraRex.ARMCasherNew.Forms
{
    public partial class FrmLgotaRecipe : Form
    {
        /// <summary>
        /// Raised by the OK button. The form sets no DialogResult for it, so closing the form after
        /// a successful check is up to the subscriber.
        /// </summary>
        public event EventHandler Confirm;

        /// <summary>
        /// Attached to the goods text box. Its Select event opens the product picker and its Clear
        /// event empties all product fields.
        /// </summary>
        private readonly SelectBehavior _goodsSelectBehavior;

        public FrmLgotaRecipe()
        {
            InitializeComponent();

            // The combo boxes hold these private enum values. The getter's GetSelectedItem and the
            // setter's SelectedItem assignments depend on that, so these calls must run before
            // Recipe is assigned.
            cbFundingSource.AddItems<FundingSource>();
            cbPayPercent.AddItems<PayPercent>();
            cbReserve.AddItems<Reserve>();
            cbValidPeriodCode.AddItems<ValidPeriod>();

            _goodsSelectBehavior = new SelectBehavior(mpsGoods);
            _goodsSelectBehavior.Clear += OnGoodsClear;
            _goodsSelectBehavior.Select += OnGoodsSelect;
        }

        public BarcodeRecipe Recipe
        {
            get
            {
                var series = tbSeries.Text;
                var number = tbNumber.Text;
                var date = dtpDate.Value;

                // An unselected combo yields null and falls back to its neutral member.
                // ValidPeriod.Empty and Reserve.N0 become an empty string, while
                // FundingSource.Empty and PayPercent.Zero become 0. Selecting "30 дней" gives D30,
                // which becomes "30d".
                var validPeriodCode = ValidPeriodConverter.Convert(cbValidPeriodCode.GetSelectedItem<ValidPeriod>() ??
                                                                   ValidPeriod.Empty);
                var fundingSource = FundingSourceConverter.Convert(cbFundingSource.GetSelectedItem<FundingSource>() ??
                                                                   FundingSource.Empty);
                var payPercent = PayPercentConverter.Convert(cbPayPercent.GetSelectedItem<PayPercent>() ??
                                                             PayPercent.Zero);
                var ogrn = tbLPUOgrn.Text;
                var foms = tbLPUFoms.Text;
                var doctorCode = tbDoctorCode.Text;
                var isVk = chkIsVK.Checked;
                // A partly typed SNILS comes back shorter, for example "123-45_-___ __" becomes
                // "12345".
                var snils = GetSnilsFromMask(mtbSNILS.Text);
                var privilegeCode = tbPrivilegeCode.Text;
                var reserve = ReserveConverter.Convert(cbReserve.GetSelectedItem<Reserve>() ??
                                                       Reserve.N0);

                var mkb = tbMKBCode.Text;
                var quantity = nbQuantity.Value;

                // Only one name code is sent, the MNN text or the TN text depending on the radio
                // button, and the other box's text is dropped.
                var mnn = rbMNN.Checked;
                var trn = mnn ? tbMNN.Text : tbTN.Text;
                var cureForm = tbLekForm.Text;
                var dosage = tbDosage.Text;

                return BarcodeRecipe.CreateRecipe(series, number, date, validPeriodCode, fundingSource,
                                                  payPercent, ogrn, foms, doctorCode, isVk, snils, privilegeCode,
                                                  reserve, mkb, quantity, mnn, trn, cureForm, dosage);
            }
            set
            {
                var r = value;
                tbSeries.Text = r.Seria;
                tbNumber.Text = r.Number;
                dtpDate.Value = r.IssueDate;
                // Both "30" and "30d" map to D30. An unknown code selects the blank Empty entry.
                cbValidPeriodCode.SelectedItem = ValidPeriodConverter.Convert(r.ValidPeriodCode);
                cbFundingSource.SelectedItem = FundingSourceConverter.Convert(r.FundingSource);
                cbPayPercent.SelectedItem = PayPercentConverter.Convert(r.PayPercent);

                tbLPUOgrn.Text = r.LpuOgrn;
                tbLPUFoms.Text = r.LpuFoms;
                tbDoctorCode.Text = r.DoctorCode;
                chkIsVK.Checked = r.IsVk;
                mtbSNILS.Text = GetSnilsFromRecipe(r.Snils);
                tbPrivilegeCode.Text = r.PrivilegeCode;
                cbReserve.SelectedItem = ReserveConverter.Convert(r.Reserve);

                tbMKBCode.Text = r.MkbCode;
                nbQuantity.Value = r.Quantity;

                // Both radio buttons are set explicitly. Changing rbTN raises rbTN_CheckedChanged,
                // which updates which name box is enabled. The code then lands in just one of the
                // two boxes, and the other is cleared.
                rbMNN.Checked = r.IsMnn;
                rbTN.Checked = !r.IsMnn;
                tbTN.Text = r.IsMnn ? string.Empty : r.TrnCode;
                tbMNN.Text = r.IsMnn ? r.TrnCode : string.Empty;

                tbLekForm.Text = r.LekForm;
                tbDosage.Text = r.Dosage;
            }
        }

        /// <summary>
        /// Removes the dashes and the space from the mask, and also the '_' prompt characters of
        /// empty positions. "123-456-789 01" becomes "12345678901".
        /// </summary>
        private string GetSnilsFromMask(string text)
        {
            return text.Replace("-", "").Replace(" ", "").Replace("_", "");
        }

        /// <summary>
        /// Strips separators and left-pads with zeros to the 11 mask digits so a short stored
        /// number lines up from the right. For example, "123-456 78" becomes "12345678" and then
        /// "00012345678". A null or empty value is returned unchanged.
        /// </summary>
        private string GetSnilsFromRecipe(string snils)
        {
            return !string.IsNullOrEmpty(snils) ? snils.Replace("-", "").Replace(" ", "").PadLeft(11, '0') : snils;
        }

        /// <summary>
        /// KeyPreview lets the form see Escape before the focused control does. SuppressKeyPress
        /// stops the key from reaching that control after the form closes.
        /// </summary>
        private void FrmLgotaRecipe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                Close();
            }
        }

        /// <summary>
        /// Only rbTN is wired to this handler. It fires both when rbTN gains the check and when
        /// rbTN loses it, so either switch between the pair updates both boxes.
        /// </summary>
        private void rbTN_CheckedChanged(object sender, EventArgs e)
        {
            tbTN.Enabled = rbTN.Checked;
            tbMNN.Enabled = rbMNN.Checked;
        }

        /// <summary>
        /// Opens the picker modally, using the current goods text as the filter. The refresh
        /// handler is attached only while the dialog is open. If the dialog ends with anything but
        /// OK, the product fields keep their values.
        /// </summary>
        private void OnGoodsSelect(object sender, EventArgs e)
        {
            using (var frm = new FrmLgotaRecipeGoodsSelect())
            {
                frm.FileterName = mpsGoods.Text;
                frm.RefreshData += OnGetLgotaRecipeData;
                var result = frm.ShowForm();
                frm.RefreshData -= OnGetLgotaRecipeData;
                if (result != DialogResult.OK)
                    return;
                SetGoods(frm.Goods);
            }
        }

        /// <summary>
        /// The sender is the picker. Its state, serialized to XML, is sent with this cash
        /// register's id as the query. The returned goods are handed back to the picker for
        /// display.
        /// </summary>
        private void OnGetLgotaRecipeData(object sender, EventArgs e)
        {
            var frm = (FrmLgotaRecipeGoodsSelect) sender;
            var xml = ObjectXmlSerializer.ToXml(frm).InnerXml;
            var cashRegisterId = ARMCommon.Config.AppConfigManager.IdCashRegister;
            var goods = LgotaRecipeManager.GetLgotaRecipeGoods(xml, cashRegisterId);
            frm.SetGoodsData(goods);
        }

        /// <summary>
        /// A null product clears all five fields. Otherwise the name, trade name, substance, dosage
        /// form and dosage are copied. The TN/MNN radio choice is left as it is.
        /// </summary>
        private void SetGoods(LgotaRecipeGoods goods)
        {
            mpsGoods.Text = goods == null ? string.Empty : goods.NAME;
            tbTN.Text = goods == null ? string.Empty : goods.TRADE_NAME;
            tbMNN.Text = goods == null ? string.Empty : goods.SUBSTANCE;
            tbLekForm.Text = goods == null ? string.Empty : goods.CURE_FORM;
            tbDosage.Text = goods == null ? string.Empty : goods.DOSAGE;
        }

        private void OnGoodsClear(object sender, EventArgs e)
        {
            SetGoods(null);
        }

        /// <summary>
        /// Raises Confirm only when there is at least one subscriber.
        /// </summary>
        private void OnConfirm(EventArgs e)
        {
            if (Confirm != null)
                Confirm(this, e);
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            OnConfirm(e);
        }

        /// <summary>
        /// When the form was opened with ShowDialog, setting DialogResult closes it and returns
        /// Cancel to the caller.
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// A padding of -16 draws the error icon inside the right edge of the control rather than
        /// beside it.
        /// </summary>
        public void SetError(Control c, string message)
        {
            errorProvider1.SetIconPadding(c, -16);
            errorProvider1.SetError(c, message);
        }

        public void SetErrors(LgotaRecipeWasNotUploadedExceptionPayload payload)
        {
            // Icons from an earlier failed attempt are cleared first, so fields that now pass lose
            // their mark.
            errorProvider1.Clear();

            if (!payload.PatientFound)
            {
                SetError(mtbSNILS, "Пациент не найден");
            }

            if (!payload.LpuFound)
            {
                SetError(tbLPUFoms, "ЛПУ не найдено");
                SetError(tbLPUOgrn, "ЛПУ не найдено");
            }

            if (!payload.DoctorFound)
            {
                SetError(tbDoctorCode, "Врач не найден");
            }

            if (!payload.MkbFound)
            {
                SetError(tbMKBCode, "МКБ не найден");
            }

            if (!payload.FundingSourceFound)
            {
                SetError(cbFundingSource, "Источник финансирования не найден");
            }

            if (!payload.ProgramFound)
            {
                // This uses the same control as the funding source error. The ErrorProvider keeps
                // one message per control, so when both checks fail this message replaces the
                // earlier one.
                SetError(cbFundingSource, "Программа не найдена");
            }

            if (!payload.NosologyFound)
            {
                // A missing nosology is reported only when a real code is chosen. The "нет
                // нозологии" entry is never marked.
                if ((cbReserve.GetSelectedItem<Reserve>() ?? Reserve.N0) != Reserve.N0)
                    SetError(cbReserve, "Нозология не найдена");
            }

            if (!payload.PrivilegeCodeFound)
            {
                SetError(tbPrivilegeCode, "Категория льготы не найдена");
            }

            if (!payload.ValidPeriodFound)
            {
                SetError(cbValidPeriodCode, "Срок действия не найден");
            }

            if (!payload.PayPercentFound)
            {
                SetError(cbPayPercent, "Процент оплаты не найден");
            }

            // The TN and MNN failures are shown only on the box whose radio button is checked,
            // because only that box's text was sent.
            if (!payload.TrnFound && rbTN.Checked)
            {
                SetError(tbTN, "ТН не найдено");
            }

            if (!payload.MnnFound && rbMNN.Checked)
            {
                SetError(tbMNN, "МНН не найдено");
            }

            if (!payload.CureformFound)
            {
                SetError(tbLekForm, "Лек форма не найдена");
            }
        }

        /// <summary>
        /// The Empty entry gives the user a blank choice that maps to an empty code.
        /// </summary>
        private enum ValidPeriod
        {
            [EnumDescription("")]
            Empty = 0,
            [EnumDescription("15 дней")]
            D15 = 1,
            [EnumDescription("30 дней")]
            D30 = 2,
            [EnumDescription("90 дней")]
            D90 = 3,
        }

        private static class ValidPeriodConverter
        {
            /// <summary>
            /// Accepts the code with or without its trailing "d", so "15d" and "15" both give D15.
            /// Anything else, including "15days", gives Empty.
            /// </summary>
            public static ValidPeriod Convert(string value)
            {
                if (string.IsNullOrEmpty(value))
                    return ValidPeriod.Empty;

                if (value.EndsWith("d"))
                    value = value.Substring(0, value.Length - 1);

                switch (value)
                {
                    case "15":
                        return ValidPeriod.D15;
                    case "30":
                        return ValidPeriod.D30;
                    case "90":
                        return ValidPeriod.D90;
                    default:
                        return ValidPeriod.Empty;
                }
            }

            /// <summary>
            /// Writes the "d"-suffixed form, for example D90 becomes "90d". Empty and any undefined
            /// value give an empty string.
            /// </summary>
            public static string Convert(ValidPeriod value)
            {
                switch (value)
                {
                    case ValidPeriod.D15:
                        return "15d";
                    case ValidPeriod.D30:
                        return "30d";
                    case ValidPeriod.D90:
                        return "90d";
                    case ValidPeriod.Empty:
                    default:
                        return string.Empty;
                }
            }
        }

        private enum FundingSource
        {
            [EnumDescription("")]
            Empty = 0,
            [EnumDescription("Федеральный")]
            Fed = 1,
            [EnumDescription("Региональный")]
            Reg = 2,
        }

        private static class FundingSourceConverter
        {
            /// <summary>
            /// Only 1 and 2 are recognised. Any other integer, for example 3, shows as the blank
            /// entry.
            /// </summary>
            public static FundingSource Convert(int value)
            {
                switch (value)
                {
                    case 1:
                        return FundingSource.Fed;
                    case 2:
                        return FundingSource.Reg;
                    default:
                        return FundingSource.Empty;
                }
            }

            public static int Convert(FundingSource value)
            {
                switch (value)
                {
                    case FundingSource.Fed:
                        return 1;
                    case FundingSource.Reg:
                        return 2;
                    case FundingSource.Empty:
                    default:
                        return 0;
                }
            }
        }

        private enum PayPercent
        {
            [EnumDescription("Бесплатно")]
            Zero = 0,
            [EnumDescription("Половина стоимости")]
            HalfPrice = 1,
        }

        private static class PayPercentConverter
        {
            /// <summary>
            /// Only 1 means half price. Any other value, such as 2, is shown as "Бесплатно" and
            /// written back as 0.
            /// </summary>
            public static PayPercent Convert(int value)
            {
                switch (value)
                {
                    case 1:
                        return PayPercent.HalfPrice;
                    case 0:
                    default:
                        return PayPercent.Zero;
                }
            }

            public static int Convert(PayPercent value)
            {
                switch (value)
                {
                    case PayPercent.HalfPrice:
                        return 1;
                    case PayPercent.Zero:
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// N0 stands for no nosology and is stored as an empty string. N1 to N7 are stored as
        /// three-digit codes.
        /// </summary>
        private enum Reserve
        {
            [EnumDescription("нет нозологии")]
            N0 = 0,
            [EnumDescription("001")]
            N1 = 1,
            [EnumDescription("002")]
            N2 = 2,
            [EnumDescription("003")]
            N3 = 3,
            [EnumDescription("004")]
            N4 = 4,
            [EnumDescription("005")]
            N5 = 5,
            [EnumDescription("006")]
            N6 = 6,
            [EnumDescription("007")]
            N7 = 7,
        }

        private static class ReserveConverter
        {
            /// <summary>
            /// Matching is exact, so "1" or " 001" falls through to N0 rather than N1.
            /// </summary>
            public static Reserve Convert(string value)
            {
                if (string.IsNullOrEmpty(value))
                    return Reserve.N0;

                switch (value)
                {
                    case "001":
                        return Reserve.N1;
                    case "002":
                        return Reserve.N2;
                    case "003":
                        return Reserve.N3;
                    case "004":
                        return Reserve.N4;
                    case "005":
                        return Reserve.N5;
                    case "006":
                        return Reserve.N6;
                    case "007":
                        return Reserve.N7;
                    default:
                        return Reserve.N0;
                }
            }

            public static string Convert(Reserve value)
            {
                switch (value)
                {
                    case Reserve.N1:
                        return "001";
                    case Reserve.N2:
                        return "002";
                    case Reserve.N3:
                        return "003";
                    case Reserve.N4:
                        return "004";
                    case Reserve.N5:
                        return "005";
                    case Reserve.N6:
                        return "006";
                    case Reserve.N7:
                        return "007";
                    case Reserve.N0:
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
