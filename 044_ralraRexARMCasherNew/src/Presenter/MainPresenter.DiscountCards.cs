/*
 * Attaches discount cards, mobile cards, partner-barcode cards and loyalty programs to the current
 * cheque, and turns stock details into cheque lines. Every discount-card path builds or selects a
 * DISCOUNT2_CARD_POLICY and passes it to AddDiscountCard. That method checks loyalty
 * compatibility, permission and an optional parameter dialog, then merges the card into
 * CurrentChequeInfo.DiscountCardList. Callers then run ApplyDiscount and RefreshView. SMS phone
 * verification loads the Asterisk settings and API client once and caches them in fields for later
 * calls. The AddChequeItem overloads fill in defaults step by step down to one method, which
 * validates the line and hands it to AddChequeItemInner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraReports.UserDesigner;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessLogic.Events;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew.EshopOrder;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Helpers;
using ralraRex.ARMCasherNew.Notifications;
using ralraRex.ARMCasherNew.View;
using ralraRex.ARMCommon.Log;
using ralraRex.Asterisk.Domains.Cheque;
using ralraRex.CommonEx;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.ARMPrisma;
using ralraRex.Dictionary.Server;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.KKMWrapper;
using ralraRex.Loyalty;
using ralraRex.RecipeAPI.Common;
using ralraRex.SyvoVex;
using ralraRex.NortaVel;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew.Presenter
{
    /// <summary>
    /// Класс презентера главной формы
    /// </summary>
    public partial class MainPresenter : IDisposable
    {
        /// <summary>
        /// Created together with _asteriskSettings on the first call of
        /// VerifyDiscountCardPhoneNumber and reused afterwards.
        /// </summary>
        private ralraRex.Asterisk.AsteriskApi _asteriskApi;
        /// <summary>
        /// Null means the settings have not been loaded yet; VerifyDiscountCardPhoneNumber uses
        /// this null check to trigger the one-time load.
        /// </summary>
        private AsteriskSettings _asteriskSettings;
        /// <summary>
        /// Consulted in CreateChequeItemByStockDetail to warn about goods defects; its answer can
        /// stop the item from being created.
        /// </summary>
        private readonly ralraRex.ARMCasherNew.Notifications.GoodsDefectWarner goodsDefectWarner;

        /// <summary>
        /// Does nothing when mobile discounts are disabled in the configuration or the policy is
        /// null. It passes svyazCardAdding = true, so AddDiscountCard skips the ApplyDiscountCard
        /// permission check. The Mobile loyalty program keyed by the card barcode is attached only
        /// when the card is accepted, but the discount is recalculated and the view refreshed
        /// either way.
        /// </summary>
        protected void AddDiscountMobileCard(DISCOUNT2_CARD_POLICY cp)
        {
            if (!AppConfigurator.EnableDiscountMobile)
            {
                return;
            }

            if (cp == null)
            {
                return;
            }

            if (AddDiscountCard(cp, true))
            {
                CurrentChequeInfo.Cheque.AddLp(LoyaltyProgManager.GetLoyaltyProgram(LoyaltyType.Mobile, Guid.Empty, cp.BARCODE, null));
            }

            ApplyDiscount();
            RefreshView(true);
        }

        /// <summary>
        /// Добавляет выбранную дисконтную карту в чек.
        /// </summary>
        /// <param name="discountCardPolicy">Дисконтная карта.</param>
        /// <param name="svyazCardAdding">Связной карта?</param>
        /// <param name="loyaltyAdding">true/false</param>
        /// <returns>Признак, была ли добавлена выбрання карта в чек или нет.</returns>
        protected bool AddDiscountCard(DISCOUNT2_CARD_POLICY discountCardPolicy, bool svyazCardAdding, bool loyaltyAdding = false)
        {
            // Callers adding a card as part of a loyalty flow bypass the incompatibility prompt;
            // all others may be refused here before any start event is raised.
            if (!loyaltyAdding)
            {
                if (!IsDiscountCardCompatibleToLoyaltyPrograms(discountCardPolicy))
                {
                    return false;
                }
            }

            // Runs after the compatibility check but before the parameter dialog and the merge
            // questions, so a later cancel still leaves the categorical group information cleared.
            this.ClearCategoricalGroupInformation();

            if (!svyazCardAdding)
            {
                // Cards added through the mobile or barcode paths pass true and skip this
                // permission check.
                ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.ApplyDiscountCard);
            }

            // The returned start event is passed into every AddDiscountCardCompleteEvent raised
            // below, so each return after this point is paired with a completion event.
            var eventStart = BusinessLogicEvents.Instance.OnAddDiscountCardStart(new AddDiscountCardStartEvent(CurrentChequeInfo.Cheque));

            // Only cards without an insurance policy load their card type and may ask for a
            // special discount parameter.
            if (discountCardPolicy.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL == Guid.Empty)
            {
                var discountCardType = new ARM_DISCOUNT2_CARD_TYPE_BL().Load(discountCardPolicy.ID_DISCOUNT2_CARD_TYPE_GLOBAL);

                // The dialog is skipped when the type is not found, has no parameter, has an empty
                // parameter, or is a bonus card type.
                if (discountCardType?.SpecialDiscountParam != null && !discountCardType.SpecialDiscountParam.IsEmpty &&
                    !discountCardType.IS_BONUS)
                {
                    using (var frm = new FrmDiscountParamQuery(discountCardType.SpecialDiscountParam))
                    {
                        if (frm.ShowDialog() != DialogResult.OK)
                        {
                            // Cancelling the parameter dialog refuses the card; the cheque's card
                            // list is left untouched.
                            BusinessLogicEvents.Instance.OnAddDiscountCardComplete(new AddDiscountCardCompleteEvent(CurrentChequeInfo.Cheque, eventStart));
                            return false;
                        }

                        // The policy receives the same SpecialDiscountParam instance that was
                        // handed to the dialog.
                        discountCardPolicy.SpecialDiscountParam = discountCardType.SpecialDiscountParam;
                    }
                }
            }

            // The scan stops at the first card matching either test, so list order matters. For
            // example, with the list [card with the same ID_DISCOUNT2_CARD_GLOBAL,
            // insurance-policy card], isContain is set and the insurance card is never examined.
            var isCompatible = false;
            var isContain = false;

            foreach (var card in CurrentChequeInfo.DiscountCardList)
            {
                // isCompatible is set when the cheque already holds an insurance-policy card and
                // the new card has none; the new card then replaces the whole list.
                if (card.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL != Guid.Empty
                    && discountCardPolicy.ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL == Guid.Empty)
                {
                    isCompatible = true;
                    break;
                }

                // A matching non-empty card ID means the card is already on the cheque; it is not
                // added again, yet the method still returns true.
                if (card.ID_DISCOUNT2_CARD_GLOBAL != Guid.Empty
                    && card.ID_DISCOUNT2_CARD_GLOBAL == discountCardPolicy.ID_DISCOUNT2_CARD_GLOBAL)
                {
                    isContain = true;
                    break;
                }
            }

            if (isCompatible)
            {
                // Replacement path: the list is cleared, listeners are told that cheque discounts
                // were cleared, and then the new card is added as the only one.
                CurrentChequeInfo.DiscountCardList.Clear();
                RemoveDiscountEvent();
                CurrentChequeInfo.DiscountCardList.Add(discountCardPolicy);
            }
            else if (!isContain && CurrentChequeInfo.DiscountCardList.Count > 0 && !loyaltyAdding)
            {
                // Asked only when other, different cards are present and this is not a loyalty
                // addition. Yes keeps the existing cards and adds the new one. No removes every
                // card and every loyalty program first. Cancel refuses the card.
                using (var form = new FrmAddDiscountCardQuestion())
                {
                    switch (form.ShowDialog())
                    {
                        case DialogResult.Yes:
                            CurrentChequeInfo.DiscountCardList.Add(discountCardPolicy);
                            break;
                        case DialogResult.No:
                            CurrentChequeInfo.DiscountCardList.Clear();
                            // The always-true predicate removes every loyalty program from the
                            // cheque, not just those tied to discount cards.
                            CurrentChequeInfo.Cheque.RemoveAllLp(lp => true);
                            RemoveDiscountEvent();
                            CurrentChequeInfo.DiscountCardList.Add(discountCardPolicy);
                            break;
                        case DialogResult.Cancel:
                            BusinessLogicEvents.Instance.OnAddDiscountCardComplete(new AddDiscountCardCompleteEvent(CurrentChequeInfo.Cheque, eventStart));
                            return false;
                    }
                }
            }
            else if (!isContain)
            {
                // Reached when the list is empty, or when loyaltyAdding is set and other cards
                // exist; the card is appended without asking.
                CurrentChequeInfo.DiscountCardList.Add(discountCardPolicy);
            }

            BusinessLogicEvents.Instance.OnAddDiscountCardComplete(new AddDiscountCardCompleteEvent(CurrentChequeInfo.Cheque, eventStart));

            return true;
        }

        /// <summary>
        /// Raises ChequeDiscountClear with the presenter as sender; AddDiscountCard calls it after
        /// emptying the card list.
        /// </summary>
        protected void RemoveDiscountEvent()
        {
            BusinessLogicEvents.Instance.OnChequeDiscountClear(this, new ChequeDiscountClearEvent(CurrentChequeInfo.Cheque));
        }

        /// <summary>
        /// Collects the cheque's loyalty programs that report themselves incompatible with the
        /// card's type. If none are incompatible, it returns true without a prompt. Otherwise the
        /// user sees their names: Yes removes those programs and returns true, No keeps them and
        /// returns false.
        /// </summary>
        private bool IsDiscountCardCompatibleToLoyaltyPrograms(DISCOUNT2_CARD_POLICY card)
        {
            var result = true;
            var incompatibleLoyaltyPrograms = new List<ILoyaltyProgram>();

            foreach (var item in CurrentChequeInfo.Cheque.LoyaltyPrograms)
            {
                if (!item.Value.IsCompatibleTo(card.ID_DISCOUNT2_CARD_TYPE_GLOBAL))
                {
                    incompatibleLoyaltyPrograms.Add(item.Value);
                }
            }

            if (incompatibleLoyaltyPrograms.Count > 0)
            {
                var sb = new StringBuilder();

                foreach (var item in incompatibleLoyaltyPrograms)
                {
                    sb.Append(item.Name).Append(Environment.NewLine);
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, string.Format("Дисконтная программа [{0}] несовместима с:{1}", card.DCT_NAME, Environment.NewLine));
                    sb.Append(Environment.NewLine);
                    sb.Append("Заменить?");

                    var dialogResult =
                        MessageBox.Show(sb.ToString(), "Внимание",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                    if (dialogResult == DialogResult.Yes)
                    {
                        foreach (var item in incompatibleLoyaltyPrograms)
                        {
                            CurrentChequeInfo.Cheque.RemoveLp(item);
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Event-handler adapter that forwards to the overload taking only the event arguments.
        /// </summary>
        private void OnShowDiscountCardsRequest(object sender, ShowDiscountCardsRequestEventArgs e)
        {
            OnShowDiscountCardsRequest(e);
        }

        protected void OnShowDiscountCardsRequest(ShowDiscountCardsRequestEventArgs e)
        {
            // The permission check and the log entry happen before the selection form opens, even
            // if the user then selects nothing.
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.ApplyDiscountCard);
            BusinessEventsLogger.Instance.SaveMessage("Подбор дисконтных карт");

            using (var presenter = new SelectDiscountCardPresenter())
            {
                // A false result from ShowView means no card was chosen, and nothing else happens.
                if (presenter.ShowView(e.Mask))
                {
                    // Пустой чек
                    if(CurrentChequeInfo.Cheque.CHEQUE_ITEMS.Count == 0)
                    {
                        // A card selected while the cheque has no items is discarded silently.
                        return;
                    }

                    var bonus = FindBonusCard();
                    // Refuses a second bonus card only when both the selected card and the one
                    // found on the cheque are bonus cards.
                    if (presenter.DiscountCard.IS_BONUS && bonus != null && bonus.IS_BONUS)
                    {
                        MessageBox.Show("Нельзя применить две бонусные карты");
                        return;
                    }

                    // Верификация номера телефона
                    if (!string.IsNullOrEmpty(presenter.DiscountCard.MEMBER_PHONE)
                        && !VerifyDiscountCardPhoneNumber(presenter.DiscountCard))
                    {
                        // Phone verification runs only for cards with a member phone; a failed or
                        // cancelled verification drops the card.
                        return;
                    }

                    // The result of AddDiscountCard is not checked. Discounts are reapplied, the
                    // view is refreshed and payments are checked even when the card was refused.
                    ProcessBonusSetAsNoUseBonus();
                    AddDiscountCard(presenter.DiscountCard);
                    ApplyDiscount();
                    RefreshView(true);
                    CheckPayments();
                }
            }
        }

        /// <summary>
        /// Uses svyazCardAdding = false, so the ApplyDiscountCard permission check applies.
        /// </summary>
        protected void AddDiscountCard(DISCOUNT2_CARD_POLICY discountCardPolicy)
        {
            AddDiscountCard(discountCardPolicy, false);
        }

        /// <summary>
        /// Отправка СМС с кодом подтверждения
        /// </summary>
        /// <param name="card">Данные о выбранной дисконтной карте.</param>
        /// <returns>true/false</returns>
        private bool VerifyDiscountCardPhoneNumber(DISCOUNT2_CARD_POLICY card)
        {
            // One-time load: the settings are read and the API client is built from Host, Port,
            // UserName and Secret. Later calls reuse both, so changes to the settings are not
            // picked up until the presenter is recreated.
            if (_asteriskSettings == null)
            {
                _asteriskSettings = new Asterisk_Bl().GetAsteriskSettings();
                _asteriskApi = new Asterisk.AsteriskApi(_asteriskSettings.Host, _asteriskSettings.Port, _asteriskSettings.UserName, _asteriskSettings.Secret);
            }

            // With verification disabled, every card is accepted without sending an SMS.
            if (!_asteriskSettings.IsVerifyingEnabled)
            {
                return true;
            }

            if (string.IsNullOrEmpty(card.MEMBER_PHONE))
            {
                // The only shown caller checks MEMBER_PHONE before calling, so this exception
                // guards other callers.
                throw new Exception("К карте не привязан номер телефона");
            }

            string verifyCode = null;

            using (var frmWaiting = new ralraRex.ARMCasher.Loyalty.Forms.FrmWaiting())
            {
                // The code is generated once, before sending, so every retry sends the same code.
                var code = Asterisk_Bl.GenerateCode(_asteriskSettings.CodeLenght);
                frmWaiting.WaitingTimeout = 60;
                frmWaiting.Owner = View;
                frmWaiting.StartPosition = FormStartPosition.CenterScreen;

                // Runs on the waiting form's background worker. It tries up to AmountSendAttempt
                // sends, logs and retries after each exception, and stops after the first success.
                // For example, with AmountSendAttempt = 3, a failed first send and a successful
                // second send set verifyCode, and the third send is never made. With zero
                // attempts, nothing is sent and the card is refused.
                frmWaiting.BkWorker.DoWork += (sender, e) =>
                    {
                        for (int i = 0; i < _asteriskSettings.AmountSendAttempt; i++)
                        {
                            try
                            {
                                var sb = new StringBuilder();
                                sb.Append("Карта: ").Append(card.BARCODE).Append('\r');
                                sb.Append("Код подтверждения: ").Append(code);
                                // The stored phone is sent with a leading "+"; the message holds
                                // the card barcode and the code, separated by a carriage return.
                                _asteriskApi.SendSMS("+" + card.MEMBER_PHONE, sb.ToString(), _asteriskSettings.Span);
                                // Assigned only after SendSMS returns without an exception; this
                                // is how the code below knows whether delivery succeeded.
                                verifyCode = code;
                            }
                            catch (Exception ex)
                            {
                                ARMCommon.Log.ARMLogger.Error("Ошибка, при попытке отправить SMS: " + ex.Message);
                                continue;
                            }

                            break;
                        }
                    };
                // verifyCode is read only after this modal dialog closes.
                frmWaiting.ShowDialog();
            }

            // If no SMS could be sent, the card is refused.
            if (!string.IsNullOrEmpty(verifyCode))
            {
                // The form receives the expected code and the phone number; any result other than
                // OK refuses the card.
                using (var verifyCodeForm = new FrmVerifyCode(verifyCode, card.MEMBER_PHONE))
                {
                    if (verifyCodeForm.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }

            // True only when an SMS was sent and the code form was confirmed, since the false
            // result of the form has already returned.
            return !string.IsNullOrEmpty(verifyCode);
        }

        /// <summary>
        /// Checks whether the loyalty type can coexist with the cheque's discounts, then adds the
        /// program. On DiscountIncompatibilityException the user is shown the conflicting discount
        /// programs, card policies and loyalty programs. Answering Yes removes all of them,
        /// recalculates the discount and calls this method again; that retry can prompt again if
        /// conflicts remain. Answering No returns false.
        /// </summary>
        private bool AddLpToCheque(ILoyaltyProgram lp)
        {
            var cheque = CurrentChequeInfo.Cheque;
            try
            {
                cheque.CheckLoyaltyCompatibility(lp.LoyaltyType);
                // Returns whatever AddLp reports about adding the program.
                return cheque.AddLp(lp);
            }
            catch (DiscountIncompatibilityException e)
            {
                ARMLogger.Error(e.Message);
                ARMLogger.Error(e.ToString());
                var sb = new StringBuilder();
                foreach (var dProgram in e.DiscountProgList)
                {
                    sb.Append(dProgram.NAME).Append(Environment.NewLine);
                }
                foreach (var dCard in e.PolicyList)
                {
                    sb.Append(dCard.DCT_NAME).Append(Environment.NewLine);
                }
                foreach (var loyalty in e.LoyaltyList)
                {
                    sb.Append(loyalty.Name).Append(Environment.NewLine);
                }

                // The replace prompt appears only when at least one discount program, card policy
                // or loyalty program conflicts.
                if (sb.Length > 0)
                {
                    sb.Insert(0, string.Format("Программа лояльности \"{0}\" несовместима с:{1}", lp.Name, Environment.NewLine));
                    sb.Append(Environment.NewLine);
                    sb.Append("Заменить?");

                    var dialogResult =
                        MessageBox.Show(sb.ToString(), "Внимание",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

                    if (dialogResult != DialogResult.Yes)
                    {
                        return false;
                    }

                    foreach (var dProgram in e.DiscountProgList)
                    {
                        cheque.DiscountProgramList.Remove(dProgram);
                    }
                    foreach (var dCard in e.PolicyList)
                    {
                        cheque.DiscountCardPolicyList.Remove(dCard);
                    }
                    foreach (var loyalty in e.LoyaltyList)
                    {
                        cheque.RemoveLp(loyalty);
                    }

                    ApplyDiscount();
                    RefreshView(true);
                    // Recursive retry after removal; the compatibility check runs again against
                    // the reduced cheque.
                    return AddLpToCheque(lp);
                }
                // Reached only when the three lists above were empty, so the builder holds only
                // the D2mi names. The message that follows is informational: the program is not
                // added, and no points are written off or accrued.
                foreach (var item in e.D2miList)
                {
                    sb.AppendLine(item.DISCOUNT2_NAME);
                }

                if (sb.Length > 0)
                {
                    sb.Insert(0, string.Format("Программа лояльности \"{0}\" несовместима с:{1}", lp.Name, Environment.NewLine + Environment.NewLine));
                    sb.AppendLine();
                    sb.AppendLine("Списание и начисление баллов производиться не будет.");
                    sb.AppendLine("Для продолжения работы с чеком нажмите \"Ок\"");

                    MessageBox.Show(sb.ToString(), "Внимание",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Takes the first card type matching the barcode and returns false when there is none. A
        /// matching type with no card found for the barcode throws. Otherwise a policy without an
        /// insurance policy is built, with the barcode as both number and barcode, and the percent,
        /// bonus sum, name and bonus flag taken from the card type.
        /// </summary>
        private bool FindAndAddSvyaznoyDiscountCard(string barcode)
        {
            var cardTypeBl = new DISCOUNT2_CARD_TYPE_BL(MultiServerBL.ClientConnectionString);
            var cardTypes = cardTypeBl.GetCardTypeListByBarcode(barcode);
            var cardType = cardTypes.FirstOrDefault();

            if (cardType != null)
            {
                var policyBl = new DISCOUNT2_CARD_POLICY_BL();
                var cardGuid = policyBl.FindAnyDiscountCardByType(barcode, cardType.ID_DISCOUNT2_CARD_TYPE_GLOBAL);

                if (cardGuid == Guid.Empty)
                {
                    throw new Exception("Не удалось найти карту по ШК");
                }

                var policy = new DISCOUNT2_CARD_POLICY
                {
                    ID_DISCOUNT2_INSURANCE_POLICY_GLOBAL = Guid.Empty,
                    ID_DISCOUNT2_CARD_TYPE_GLOBAL = cardType.ID_DISCOUNT2_CARD_TYPE_GLOBAL,
                    ID_DISCOUNT2_CARD_GLOBAL = cardGuid,
                    NUMBER = barcode,
                    MEMBER_FULLNAME = string.Empty,
                    BARCODE = barcode,
                    Percent = cardType.BONUS_PERCENT,
                    ACCUMULATE_SUM = 0,
                    BONUS_SUMM = Convert.ToInt32(cardType.ISSUE_SUM),
                    DCT_NAME = cardType.NAME,
                    IS_BONUS = cardType.IS_BONUS
                };

                // Passes svyazCardAdding = true, so the ApplyDiscountCard permission check is
                // skipped for cards found by barcode.
                return AddDiscountCard(policy, true);
            }
            return false;
        }

        /// <summary>
        /// Returns null when the best-before check fails or the defect warning is declined. Items
        /// with ID_GOODS = 0 skip both checks and keep the requested quantity unchanged.
        /// </summary>
        public CHEQUE_ITEM CreateChequeItemByStockDetail(decimal quantity, STOCK_DETAIL currentStockDetail)
        {
            CHEQUE_ITEM chequeItem;
            if (currentStockDetail.ID_GOODS != 0)
            {
                if (!new ItemBestBeforeValidator().Validate(currentStockDetail, true))
                {
                    return null;
                }
                // Item1 null means no decision, and IsGoodsDefect is left untouched. Item1 false
                // stores Item2 as the defect flag and cancels creation. Item1 true stores Item2
                // and continues.
                var warnResult = goodsDefectWarner.Warn(currentStockDetail, View);
                if (warnResult.Item1.HasValue)
                {
                    if (warnResult.Item1.Value == false)
                    {
            currentStockDetail.IsGoodsDefect = warnResult.Item2;
                        return null;
                    }
                    currentStockDetail.IsGoodsDefect = warnResult.Item2;
                }
                chequeItem = ChequeManager.CreateChequeItemByStockDetail(currentStockDetail);
                // Caps the quantity at the accessible stock. With ACCESSIBLE = 3, a request of 5
                // becomes 3 and a request of 2 stays 2.
                chequeItem.QUANTITY = (chequeItem.ACCESSIBLE - quantity >= 0) ? quantity : chequeItem.ACCESSIBLE; //коректирую резервируемое количество на количество в остатке
            }
            else
            {
                chequeItem = ChequeManager.CreateChequeItemByStockDetail(currentStockDetail);
                chequeItem.QUANTITY = quantity;
            }

            return chequeItem;
        }

        /// <summary>
        /// Defaults: no quantity prompt and not associated goods.
        /// </summary>
        protected bool AddChequeItem(CHEQUE_ITEM chequeItem)
        {
            return AddChequeItem(chequeItem, false);
        }

        protected virtual bool AddChequeItem(CHEQUE_ITEM chequeItem, bool askQuantity)
        {
            return AddChequeItem(chequeItem, askQuantity, false);
        }

        protected virtual bool AddChequeItem(CHEQUE_ITEM chequeItem, bool askQuantity, bool associatedGoods)
        {
            // Position -1 is passed when no explicit position is given.
            return AddChequeItem(chequeItem, askQuantity, associatedGoods, -1);
        }

        protected virtual bool AddChequeItem(CHEQUE_ITEM chequeItem, bool askQuantity, bool associatedGoods, int position)
        {
            // The categorical-group display defaults to the inverse of the
            // ManualOpenCategoricalGroupsAfterLotSelect setting; the KIZ goods-group flag defaults
            // to true.
            return AddChequeItem(chequeItem, askQuantity, associatedGoods, position, !AppConfigurator.ManualOpenCategoricalGroupsAfterLotSelect, true);
        }

        protected virtual bool AddChequeItem(
            CHEQUE_ITEM chequeItem,
            bool askQuantity,
            bool associatedGoods,
            int position,
            bool showCg,
            bool showKizGoodsGroup)
        {
            // A null item is logged and rejected before any event is raised.
            if (chequeItem == null)
            {
                ARMLogger.Error("Попытка вызова AddChequeItem с пустым chequeItem");
                return false;
            }
            // The lot permission check applies only when the same lot is already on the cheque; a
            // first occurrence skips it.
            if (CurrentChequeInfo.Cheque.CHEQUE_ITEMS.Any(ci => ci.ID_LOT_GLOBAL == chequeItem.ID_LOT_GLOBAL))
            {
                if (!OperationPermissionManager.AddChequeItemAllowed(chequeItem.ID_LOT_GLOBAL))
                {
                    return false;
                }
            }

            EshopOrderValidator.ValidateOnAddChequeItem(chequeItem, CurrentChequeInfo.Cheque);
            // The start event is raised before the VAT check, so a VAT rejection returns false
            // after listeners have already seen ItemAddStart.
            BusinessLogicEvents.Instance.OnItemAddStart(new ItemAddStartEvent(chequeItem, CurrentChequeInfo.Cheque));

            var itemVatValidator = new ItemVatValidator();
            // VAT rules are validated against the current local time.
            if (!itemVatValidator.Validate(chequeItem, DateTime.Now, true))
            {
                return false;
            }

            // When an item requested for unload matches, it replaces the passed item and is added
            // without a quantity prompt; otherwise the original item goes through with the
            // caller's askQuantity.
            var chequeItemFromUnload = GetRequestedForUnloadNotChequeItem(chequeItem);
            if (chequeItemFromUnload == null)
            {
                ARMLogger.Trace("GetRequestedForUnloadFromFormLotsSelect ничего не найдено");
                return AddChequeItemInner(chequeItem, askQuantity, associatedGoods, position, showCg);
            }
            // The trace logs idGoodsGlobal of the item passed in, not of the substituted unload
            // item.
            ARMLogger.Trace("GetRequestedForUnloadFromFormLotsSelect найден товар " + chequeItem.idGoodsGlobal);

            return AddChequeItemInner(chequeItemFromUnload, false, associatedGoods, position, showCg);
        }
    }
}
