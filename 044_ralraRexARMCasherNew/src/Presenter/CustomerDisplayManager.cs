/*
 * Keeps the customer display device and a secondary-screen manager in step with the current cheque
 * while skipping redraws when nothing has changed. The last data sent is kept in oldInfo. A cheque
 * item is checked against it with a deep object comparison, and totals and discounts are checked
 * on three sum fields only. Clearing, switching device or showing the running string resets
 * oldInfo, so the next show always draws. Calls to the device run only when the
 * customerDisplayEnable setting is on, but the secondary screen is refreshed either way.
 */
using System.Collections.Generic;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasher.Drivers.CustomerDisplay;
using KellermanSoftware.CompareNetObjects;
using ralraRex.ARMCasher.BusinessLogic;

namespace ralraRex.ARMCasherNew.Presenter
{
    public class CustomerDisplayManager
    {
        /// <summary>
        /// Last data sent to the display. Null means the next show call draws without comparing.
        /// </summary>
        private CustomerDisplayInputData oldInfo = null;

        private ICustomerDisplay display;
        CompareLogic comparer;

        public ScreenMultiManager.ScreenMultiMan scrMultiMan = new ScreenMultiManager.ScreenMultiMan();

        public CustomerDisplayManager()
        {
            // Null and empty strings count as equal and collection order is ignored, so a cheque
            // whose lines are only reordered compares equal and is not redrawn.
            ComparisonConfig conf = new ComparisonConfig()
            {
                TreatStringEmptyAndNullTheSame = true,
                CompareChildren = true,
                IgnoreCollectionOrder = true,
                SkipInvalidIndexers = true,
                IgnoreObjectDisposedException = true
            };
            comparer = new CompareLogic(conf);

            // A placeholder device, so display is never null even if InitDisplay is never called.
            display = new EmptyCustomerDisplay();
        }

        public void InitDisplay(ICustomerDisplay newDisplay)
        {
            display = newDisplay;
            // Forgetting the old data makes the first show on the new device draw even if the data
            // is the same.
            oldInfo = null;
        }

        public void ClearDisplay()
        {
            scrMultiMan.Clear();
            if (AppConfigurator.KKMSettings.customerDisplayEnable)
            {
                display.ClearDisplay();
            }
            oldInfo = null;
        }

        public void PrintRuningString(string text, int waitingInterval)
        {
            scrMultiMan.Clear();
            if (AppConfigurator.KKMSettings.customerDisplayEnable)
            {
                // Text and interval come from settings. The interval is multiplied by 1000, so a
                // setting of 5 passes 5000.
                display.PrintRuningString(AppConfigurator.KKMSettings.DisplayText, AppConfigurator.KKMSettings.DisplayTextInterval * 1000);
            }
            oldInfo = null;
        }

        public void ShowChequeItem(CHEQUE_ITEM chequeItem, CHEQUE cheque, bool showItemsNames, List<Promotion> promotionList, decimal? discountSum = null, decimal? maxAllowSum = null, bool forceRefreshData = false)
        {
            // формируем входные данные
            CustomerDisplayInputData info = new CustomerDisplayInputData(chequeItem, cheque);

            // forceRefreshData skips the comparison. If the data is equal, the secondary screen is
            // not refreshed either.
            if (oldInfo != null && !forceRefreshData)
            {
                // сравниваем новые данные со старыми
                ComparisonResult diff = comparer.Compare(info, oldInfo);
                // если ничего не изменилось, то просто выходим
                if (diff.AreEqual) return;
            }

            // This runs even when the customer display setting is off.
            scrMultiMan.RefreshData(cheque, showItemsNames, promotionList, discountSum, maxAllowSum);


            if (AppConfigurator.KKMSettings.customerDisplayEnable)
            {
                display.ShowChequeItem(info);
            }
            // сохраняем установленные данные
            oldInfo = info;
        }

        /// <summary>
        /// Draws only when the sums changed. The new values are copied into the existing oldInfo
        /// rather than replacing it. The item fields from the last ShowChequeItem stay there for
        /// its next deep comparison.
        /// </summary>
        public void ShowChequeTotal(CHEQUE cheque, bool showItemsNames, List<Promotion> promotionList, decimal? discountSum = null, decimal? maxAllowSum = null)
        {
            // формируем входные данные
            CustomerDisplayInputData info = new CustomerDisplayInputData(cheque);
            // Only SUMM, SUM_DISCOUNT and Recive are compared. For example, a total of 100 with
            // discount 0 followed by 100 with discount 0 returns here.
            if (oldInfo != null)
            {
                // обновим информацию только в том случае, если появились новые данные
                if (info.SUMM == oldInfo.SUMM && info.SUM_DISCOUNT == oldInfo.SUM_DISCOUNT && info.Recive == oldInfo.Recive)
                {
                    return;
                }
            }

            // The discount and limit sums are not passed here, unlike in ShowChequeItem.
            scrMultiMan.RefreshData(cheque, showItemsNames, promotionList, null, null);

            if (AppConfigurator.KKMSettings.customerDisplayEnable)
            {
                display.ShowChequeTotal(info);
            }
            // сохраняем установленные данные
            if (oldInfo != null)
            {
                oldInfo.SUMM = info.SUMM;
                oldInfo.SUM_DISCOUNT = info.SUM_DISCOUNT;
                oldInfo.Recive = info.Recive;
            }
        }

        /// <summary>
        /// Uses the same three-field check and update as ShowChequeTotal, but leaves the secondary
        /// screen unchanged.
        /// </summary>
        public void PrintDiscount(CHEQUE cheque)
        {
            // формируем входные данные
            CustomerDisplayInputData info = new CustomerDisplayInputData(cheque);
            if (oldInfo != null)
            {
                // обновим информацию только в том случае, если появились новые данные
                if (info.SUMM == oldInfo.SUMM && info.SUM_DISCOUNT == oldInfo.SUM_DISCOUNT && info.Recive == oldInfo.Recive)
                {
                    return;
                }
            }
            if (AppConfigurator.KKMSettings.customerDisplayEnable)
            {
                display.PrintDiscount(info);
            }
            // сохраняем установленные данные
            if (oldInfo != null)
            {
                oldInfo.SUMM = info.SUMM;
                oldInfo.SUM_DISCOUNT = info.SUM_DISCOUNT;
                oldInfo.Recive = info.Recive;
            }
        }

        public void DetectSecondaryScreen(CHEQUE cheque, bool showItemsNames, List<Promotion> promotionList)
        {
            scrMultiMan.Detect(cheque, showItemsNames, promotionList);
        }

        public void ClearSecondaryScreen()
        {
            scrMultiMan.Clear();
        }
    }
}
