/*
 * Runs the discount card search dialog. The search text is classified and turned into a filtered
 * card-policy query, and the results are bound to the view. Enter either confirms the selected row
 * or, when no row is selected, creates a new card from the typed barcode. F2 edits the card owner
 * on the server. Card creation and owner editing both end by calling the refresh handler, so the
 * grid shows the changed data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.CommonEx;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Discount2.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.ARMCasherNew.Presenter
{
    public class SelectDiscountCardPresenter : BaseSelectClientCardPresenter
    {
        /// <summary>
        /// Created once per presenter and reused by every search. Unlike the card and card-type
        /// objects below, it is built without a client or server connection string.
        /// </summary>
        private DISCOUNT2_CARD_POLICY_BL _discountCardBl = new DISCOUNT2_CARD_POLICY_BL();

        public SelectDiscountCardPresenter() : base( new FrmSelectDiscountCard())
        {
        }

        protected override void OnRefreshClick(object sender, EventArgs e)
        {
            // A leading plus sign is treated as a masked phone number and skips type detection, so
            // such text never reaches the barcode branch.
            if (View.SearchText.StartsWith("+"))
                SearchByPhoneNumber();
            else
            {
                // Other text is classified, and each class uses a different filter argument of
                // List. A class not listed falls to default and leaves the grid unchanged.
                var st = StringTypeDetector.GetStringType(View.SearchText);

                string error;
                switch (st)
                {
                    case StringType.Barcode:
                        // In the barcode pattern each * becomes % and a % is appended at the end,
                        // so '46*01' becomes '46%01%'.
                        var barcode = View.SearchText.Replace("*", "%") + "%";
                        var allowEAN = AppConfigurator.UseEAN128;

                        List<DISCOUNT2_CARD_POLICY> foundCards = null;

                        // With EAN-128 enabled and non-blank text, the text is first tried as the
                        // third filter, with * replaced but no trailing %. The barcode pattern is
                        // used only when that query returns no rows, so a hit there wins even if a
                        // barcode match also exists.
                        if (allowEAN && !string.IsNullOrEmpty(View.SearchText.Trim()))
                        {
                            foundCards = _discountCardBl.List(null, null, View.SearchText.Replace("*", "%"), out error);

                            if (foundCards.Count == 0)
                            {
                                foundCards = _discountCardBl.List(barcode, null, null, out error);
                            }
                        }
                        else
                        {
                            foundCards = _discountCardBl.List(barcode, null, null, out error);
                        }
                        // The barcode queries fill error, but it is not shown; only the Phone case
                        // and SearchByPhoneNumber display it.
                        View.BindData(foundCards);
                        break;
                    case StringType.Phone:
                        View.BindData(_discountCardBl.List(null, null, View.SearchText.Replace("*", "%"), out error));
                        if (!string.IsNullOrEmpty(error))
                        {
                            MessageBox.Show(error, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                    case StringType.PhoneSearch:
                        SearchByPhoneNumber();
                        break;
                    case StringType.Number:
                        // Number and Empty text both request the list with all three filters null.
                        View.BindData(_discountCardBl.List(null, null, null, out error));
                        break;
                    case StringType.Empty:
                        View.BindData(_discountCardBl.List(null, null, null, out error));
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Takes the phone number from the masked search text and passes it as the second filter.
        /// The grid is rebound before any warning is shown.
        /// </summary>
        void SearchByPhoneNumber()
        {
            string error;
            View.BindData(_discountCardBl.List(null, PhoneNumberHelper.GetPhoneNumberFromMask(View.SearchText), null, out error));
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void OnEnterClick(object sender, EventArgs e)
        {
            try
            {
                // When no row is selected, the typed text is treated as a barcode. The card types
                // matching it are looked up on the client connection, and if none match nothing
                // happens.
                if (View.Current == null)
                {
                    var dc2Blockup         = new DISCOUNT2_CARD_TYPE_BL(MultiServerBL.ClientConnectionString);
                    var foundDiscountCards = dc2Blockup.GetCardTypeListByBarcode(View.SearchText);
                    if (foundDiscountCards.Count != 0)
                    {
                        var currentDc2      = FrmCreateDKByType.ShowDialog(foundDiscountCards);
                        if (currentDc2 != null)
                        {
                            // A card can be created only for accumulating or bonus types, or for
                            // types with a blank barcode mask. Any other type throws, and the
                            // catch below logs it and shows an error.
                            if (currentDc2.ACCUMULATE || currentDc2.IS_BONUS || string.IsNullOrWhiteSpace(currentDc2.BARCODE_MASK))
                            {
                                var card = View.SearchText;
                                // The new card gets a fresh global id, uses the typed text as both
                                // barcode and number, and starts now.
                                var dc2 = new ralraRex.Discount2.BusinessObjects.DISCOUNT2_CARD
                                {
                                    ID_DISCOUNT2_CARD_GLOBAL = Guid.NewGuid(),
                                    BARCODE = card,
                                    ID_DISCOUNT2_CARD_TYPE_GLOBAL = currentDc2.ID_DISCOUNT2_CARD_TYPE_GLOBAL,
                                    DATE_START = DateTime.Now,
                                    NUMBER = card

                                };
                                // The same object and id are saved to the server first and then to
                                // the client database. If the server save throws, the client copy
                                // is not written.
                                var dc2BLForServer = new DISCOUNT2_CARD_BL(MultiServerBL.ServerConnectionString);
                                dc2BLForServer.Save(dc2);
                                var dc2BLForClient = new DISCOUNT2_CARD_BL(MultiServerBL.ClientConnectionString);
                                dc2BLForClient.Save(dc2);
                                // Searching again for the new barcode makes the created card
                                // appear in the grid so it can be picked.
                                View.SearchText = dc2.BARCODE;
                                OnRefreshClick(this, EventArgs.Empty);
                            }
                            else
                            {
                                throw new Exception("Ошибка при добавлении дисконтной карты по маске типа");
                            }
                        }
                    }
                }
                else
                {
                    // With a row selected, OK is set on the view to confirm that card to the
                    // caller.
                    View.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception exception)
            {
                ARMLogger.ErrorException("Ошибка при создании дисконтной карты", exception);
                ARMLogger.Error(exception.Message);
                ARMLogger.Error(exception.ToString());
                View.ShowError("Ошибка при создании дисконтной карты");
            }
        }

        /// <summary>
        /// The offline check and the permission validation run before the try, so their exceptions
        /// reach the caller unchanged.
        /// </summary>
        protected override void OnPressF2(object sender, EventArgs e)
        {
            // Необходимо, чтобы работали запросы на сервер. Это можем проверить только через isOffline
            if (DBUtils.IsOffline)
            {
                throw new Exception("Редактирование Владельцев дисконтных карт возможно только при доступности сервера");
            }
           
            ArmSecurityManager.OperationPermitionValidation(ArmSecurityOperation.DK_OWNER_EDIT);
            try
            {
                if (View.Current == null) return;
                var discount2CardServer = new DISCOUNT2_CARD_BL(MultiServerBL.ServerConnectionString);
                // The card is reloaded from the server by its global id rather than taken from the
                // grid row.
                var dc = discount2CardServer.Load(View.Current.ID_DISCOUNT2_CARD_GLOBAL, false);

                using (var f = new Discount2MemberForm())
                {
                    // An empty member id means the card has no owner yet, so the form opens in Add
                    // mode; otherwise it opens in Edit mode.
                    var mode = dc.ID_DISCOUNT2_MEMBER_GLOBAL == Guid.Empty ?
                        EEditMode.Add : EEditMode.Edit;
                    f.InitConnectionString(MultiServerBL.ServerConnectionString);
                    f.Init(dc.ID_DISCOUNT2_MEMBER_GLOBAL, mode, null);

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // The card is saved only when the form returns OK with a different member
                        // id. Editing the same owner's details leaves the card untouched.
                        if (dc.ID_DISCOUNT2_MEMBER_GLOBAL != f.EditObject.ID_DISCOUNT2_MEMBER_GLOBAL)
                        {
                            dc.ID_DISCOUNT2_MEMBER_GLOBAL = f.EditObject.ID_DISCOUNT2_MEMBER_GLOBAL;
                            discount2CardServer.Save(dc);
                        }
                    }
                }
                // Runs after the form closes, whatever its result, so owner edits show in the
                // grid.
                OnRefreshClick(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                var msg = "Ошибка при редактировании Владельца дисконтной карты";
                ARMLogger.ErrorException(msg, ex);
                // The original exception is only logged; the caller receives a new exception
                // carrying just the message.
                throw new Exception(msg);
            }
        }
    }
}
