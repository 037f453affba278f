/*
 * Shows the system constants in a grouped grid and edits the selected one through an editor
 * control chosen by its option type. Load builds the constant list from categories, visibility,
 * licence and contractor checks, fills each constant from its XML_DATA, attaches its SysOption
 * record, and gives the list to the PLINQ instant-feedback source. When a data row gets focus, the
 * handler first saves the constant that was shown before, then GetSysOptionEditor puts a new
 * editor into the shared sysOptionEditor field and binds it. Save writes the editor back,
 * validates it, and stores the option only when it differs from a clone taken beforehand. Leaving
 * a row and closing the form also call Save, and a validation error keeps the row or the form open
 * and is thrown.
 */
using ralraRex.Client.Core.Constants;
using ralraRex.CommonEx;
using ralraRex.Controls;
using ralraRex.Controls.Extension;
using ralraRex.Dictionary.Client.Constants;
using ralraRex.MetaData;
using ralraRex.MetaData.Cache;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Extensions.UI;
using ralraRex.MetaData.Server;
using ralraRex.Server.Core;
using Force.DeepCloner;
using KellermanSoftware.CompareNetObjects;
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Linq;
using System.Collections.Generic;
using ralraRex.BusinessObjects;
using ISysOptionEditor = ralraRex.BusinessObjects.ISysOptionEditor;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.Data.PLinq;
using ralraRex.Client.Core.OptionsEx;

namespace ralraRex.Client.Core
{
    public partial class ConstantsForm : PluginBase
    {
        #region Переменные

        /// <summary>
        /// Used only by Load, to read every constant before filtering.
        /// </summary>
        private Constant_Bl bl = new Constant_Bl();
        /// <summary>
        /// Filtered, display-ready constants, null until Load runs; the grid reads this same list
        /// instance through the instant-feedback source.
        /// </summary>
        List<Constant> listConstant;
        /// <summary>
        /// Set up once in the constructor; Save uses it to decide whether anything actually
        /// changed.
        /// </summary>
        CompareLogic comparer;
        /// <summary>
        /// Supplies the SysOption records matched to constants in Load, and stores changed values
        /// in Save.
        /// </summary>
        SYS_OPTION_BL sysBl = new SYS_OPTION_BL();
        /// <summary>
        /// Editor of the constant now on screen; GetSysOptionEditor replaces it on every focus
        /// change to a data row. While it is null, the leave-row, focus and closing handlers skip
        /// saving.
        /// </summary>
        ISysOptionEditor sysOptionEditor;
        #endregion
        /// <summary>
        /// Builds the designer layout, prepares the change-detection rules used by Save, and scales
        /// the grid when the application reports a scale factor.
        /// </summary>
        public ConstantsForm()
        {
            InitializeComponent();

            // Null and empty strings count as equal, and collection order is ignored. An editor
            // that turns a null text into "" or reorders a list therefore does not count as a
            // change and causes no write.
            var config = new ComparisonConfig
            {
                TreatStringEmptyAndNullTheSame = true,
                CompareChildren = true,
                IgnoreCollectionOrder = true,
                SkipInvalidIndexers = true,
                IgnoreObjectDisposedException = true
            };

            comparer = new CompareLogic(config);
            // Item1 tells whether scaling applies and Item2 is the factor; with Item1 false the
            // grid keeps its designer size.
            var scalesFactor = AppManager.GetScaleFactor();

            if (scalesFactor.Item1)
            {
                gridControl.ApplyScale(scalesFactor.Item2);
            }
        }



        #region  События формы
        /// <summary>
		/// Событие закртия формы
		/// </summary>
        private void ConstantsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Uses the grid's focused row, not the focusedRow field, so a group row (which yields
            // null here) skips the save.
            var _selectedConstant = gridView.GetFocusedRow() as Constant;
            if (_selectedConstant != null && sysOptionEditor != null)
            {
                var validationResult = Save(_selectedConstant, sysOptionEditor);
                if (validationResult != null)
                {
                    // Cancel keeps the form open on invalid input; the validation exception then
                    // leaves the handler, and the window state and settings below are not touched.
                    e.Cancel = true;
                    throw validationResult;
                }
            }
            // Runs only after any save succeeded; the window is restored before the splitter
            // position is written.
            WindowState = FormWindowState.Normal;
            SaveSettings();
        }

        /// <summary>
		/// Событие построения формы
		/// </summary>
        private void ConstantsForm_Load(object sender, EventArgs e)
        {
            // Registers the form with the application manager before anything is loaded.
            AppManager.RegisterForm(this, string.Empty);
            // Restores the splitter position stored by SaveSettings on the last close.
            LoadSettings();
            // Список категорий, которые надо загрузить полностью.
            Array arr = Enum.GetValues(typeof(SysConstCategoriesEnum));
            // Category names are upper-cased because CATEGORY is compared with a case-sensitive
            // Contains; Template, for example, becomes "TEMPLATE".
            List<string> needFullCategories = new List<string>();
            foreach (var item in arr)
            {
                // One name for each enum value, so a category absent from SysConstCategoriesEnum
                // drops all its constants.
                needFullCategories.Add(item.ToString().ToUpper());
            }
            // Грузим константы из конкретных категорий и видимые.
            listConstant = bl.LoadConstants().Where(w => (w.IsVisible && needFullCategories.Contains(w.CATEGORY)))
                .ToList();

            //Убираем константы -шаблоны из списка всех констант
            listConstant.RemoveAll(r => string.Compare(r.CATEGORY, SysConstCategoriesEnum.Template.ToString().ToUpper()) == 0);

            // With the Discount module licensed, two discount-related codes are hidden. Without
            // it, other codes and most of the KKM category go instead.
            if (LicenseChecker.TryModuleLicensed(LicensedModules.Discount))
            {
                // Find plus Remove drops only the first constant with this code; a null result
                // leaves the list as it is.
                Constant marginalitySummaryRangeColorConstant = listConstant.Find(x => x.CODE == "MARGINALITY_SUMMARY_RANGE_COLOR");
                if (marginalitySummaryRangeColorConstant != null)
                {
                    listConstant.Remove(marginalitySummaryRangeColorConstant);
                }

                // RemoveAll removes every entry with this code, duplicates included.
                listConstant.RemoveAll(c => c.CODE ==
                    "DISCOUNT_PERCENT_SOCIAL_CARD");
            }
            else
            {
                // Without the licence these two codes are hidden regardless of category.
                listConstant.RemoveAll(c => c.CODE == "ALARM_OF_UNPROC_DOCUMENTS"
                || c.CODE ==
                    "MAKE_OTHER_QTY_EQL_DOC_QTY_4DIGITAL_INVOICE");

                // KKM constants are hidden except the two codes listed. ToArray fixes the set
                // first, so RemoveAll below does not enumerate a lazy query over the list it is
                // changing.
                var remove = listConstant.Where(r => string.Compare(r.CATEGORY,
                    SysConstCategoriesEnum.KKM.ToString().ToUpper()) == 0)
                    .Where(x => x.CODE != "MINIMAL_PRICE_OF_RECOMENDATION" &&
                    x.CODE != "GOODS_GROUP_SORT_LEVEL").ToArray();
                // remove.Contains tests each list item against the fixed array.
                listConstant.RemoveAll(x => remove.Contains(x));
            }
            // This code stays visible only when SysOption.IsSelfContractorCO is true.
            if (!SysOption.IsSelfContractorCO)
            {
                listConstant.RemoveAll(c => c.CODE == "APTEKA_IN_PROAPTEKA");
            }

            // Hidden in every configuration.
            listConstant.RemoveAll(c => c.CODE == "NOT_CHECK_ROBOT_PICKED_ORDER_FOR_ACCESSED");

            // Runs after all filtering, so only constants that will be shown go through
            // FromXmlData with their own XML_DATA.
            foreach (var item in listConstant)
            {
                item.FromXmlData(item.XML_DATA);
            }
            //заполняем информацию о настройках у категорий
            var sysOptions = sysBl.List();
            //Выбираем информацию о настойках
            //Присваиваем категории настройки
            listConstant.ForEach(_const =>
            {
                // Gets the first SysOption whose ID_OPTION matches; with no match SysOption stays
                // null. The focus handler and Save read SysOption members directly.
                _const.SysOption = sysOptions.FirstOrDefault(f => f.ID_OPTION == _const.ID_OPTION);
                return;
            });
            // Hooked after the list is complete, so whenever the source asks for data it gets the
            // filtered list.
            pLinqInstantFeedbackSource1.GetEnumerable += pLinqInstantFeedbackSource1_GetEnumerable;
            // The form opens maximized; FormClosing resets it to Normal before saving settings.
            WindowState = FormWindowState.Maximized;
        }

        #endregion

        #region Методы


        /// <summary>
        /// Stores the splitter distance as text; LoadSettings parses it back.
        /// </summary>
        private void SaveSettings()
        {
            // The key is the plain string "spVerticalMain"; the interpolation adds nothing.
            Utils.RegistrySave($"spVerticalMain", spVerticalMain.SplitterDistance.ToString());
        }

        /// <summary>
        /// Reads the saved splitter position and applies it only when it parses as a short.
        /// </summary>
        private void LoadSettings()
        {
            // Null when nothing was stored, which makes TryParse fail and keeps the designer
            // distance of 272.
            var tmpPos = Utils.RegistryLoad($"spVerticalMain", null);
            short pos = 0;
            // A non-numeric value or one outside the short range, such as "40000", is ignored the
            // same way.
            if (short.TryParse(tmpPos, out pos))
            {
                spVerticalMain.SplitterDistanceWithBorderCheck((int)pos);
            }
        }

        /// <summary>
        /// Устанавливает в контрол редактор для настройки конкретной настройки
        /// </summary>
        private void GetSysOptionEditor(Constant selectedConstant)
        {
            // Picks the editor class from the constant's option type and stores a new instance in
            // sysOptionEditor instead of returning it. Each call creates a fresh editor, so
            // nothing carries over from a previous constant.
            var sysOptionType = selectedConstant.SysOptionType;
            switch (sysOptionType)
            {
                case ESysOptionType.ComboBox:
                    // Each case below only creates the editor; binding to the constant happens in
                    // the focus handler.
                    sysOptionEditor = new UCSysOptonCombo();
                    break;
                //Редактор выбора числового значения
                case ESysOptionType.Int:
                    sysOptionEditor = new UCSysOptonInt();
                    break;
                //Редактор выбора числового дробного значения 
                case ESysOptionType.Float:
                    sysOptionEditor = new UCSysOptionFloat();
                    break;
                //Редактор выбора сборки
                case ESysOptionType.Plugin:
                    sysOptionEditor = new UCSysOptonPlugin();
                    break;
                //Редактор выбора текста
                case ESysOptionType.Text:
                    sysOptionEditor = new UCSysOptonText();
                    break;
                //Многострочный текст
                case ESysOptionType.MultilineText:
                    sysOptionEditor = new UCSysOptonMultilineText();
                    break;
                case ESysOptionType.DocSelectGoodsApOnly:
                    sysOptionEditor = new UCSysOptionDocSelectGoodsApOnly();
                    break;
                case ESysOptionType.Bool:
                    sysOptionEditor = new UCSysOptionBool();
                    break;
                case ESysOptionType.BestBeforeExpiredCellStyle:
                    sysOptionEditor = new UCSysOptionBestBeforeExpiredCellStyle();
                    break;
                case ESysOptionType.CellStyle:
                    sysOptionEditor = new UCSysOptionCellStyle();
                    break;
                case ESysOptionType.DataRowItem:
                    sysOptionEditor = new UCSysOptionDataRowItem();
                    break;
                case ESysOptionType.BalanceOffBalance:
                    sysOptionEditor = new UCSysOptionBalanceOffBalance();
                    break;
                case ESysOptionType.DataRowItemList:
                    sysOptionEditor = new UCSysOptionDataRowItemList();
                    break;
                case ESysOptionType.SocialCardMask:
                    sysOptionEditor = new UCSysOptionSocialCardMask();
                    break;
                case ESysOptionType.DoctorBonusSetup:
                    sysOptionEditor = new UCSysOptionDoctorBonusSetup();
                    break;
                //Редактор выбора времени.
                case ESysOptionType.Time:
                    sysOptionEditor = new UCSysOptionTime();
                    break;
                //Редактор настройки авто-расчета порядка вывода
                //лекарства в торговые зал.
                case ESysOptionType.AutoCalcInterval:
                    sysOptionEditor = new UCSysOptionIntForAutoCalc();
                    break;
                case ESysOptionType.ExpiryDateColors:
                    sysOptionEditor = new UCSysOptionExpiryDates();
                    break;
                case ESysOptionType.MarginalityColors:
                    sysOptionEditor = new UCSysOptionMarginality();
                    break;
                case ESysOptionType.ExpiringItemColor:
                    // ExpiringItemColor and CriticallyExpiringItemColor use the same editor class,
                    // each call getting its own instance.
                    sysOptionEditor = new UCSysOptionExpiryColor();
                    break;
                case ESysOptionType.CriticallyExpiringItemColor:
                    sysOptionEditor = new UCSysOptionExpiryColor();
                    break;
                case ESysOptionType.ColorSelector:
                    sysOptionEditor = new UCSysOptionColor();
                    break;
                case ESysOptionType.ItemGroupsColoringPriority:
                    sysOptionEditor = new UCSysOptionItemColoringPriorities();
                    break;
                case ESysOptionType.DbVersion:
                    sysOptionEditor = new UCSysOptionDbVersion();
                    break;
                case ESysOptionType.InvoiceAutoRevaluation:
                    sysOptionEditor = new UCSysOptionInvoiceAutoRevaluation();
                    break;
                case ESysOptionType.AlarmOfUnprocDocuments:
                    sysOptionEditor = new UCSysOptionAlarmOfUnprocDocuments();
                    break;
                case ESysOptionType.FixInvoiceNumRequired:
                    sysOptionEditor = new UCSysOptionFixInvoiceNumRequired();
                    break;
                case ESysOptionType.MovementOnStoryTypeByInvoiceControl:
                    sysOptionEditor = new UCSysOptionMovementOnStoryTypeByInvoiceControl();
                    break;
                case ESysOptionType.ProductionItemFormula:
                    sysOptionEditor = new UCProductionItemFormulaControl();
                    break;
                case ESysOptionType.CheckInvoiceTotalAmount:
                    sysOptionEditor = new UCSysOptionCheckInvoiceTotalAmount();
                    break;
                case ESysOptionType.SbisSettings:
                    sysOptionEditor = new UCSysOptionSbisSettings();
                    break;
                case ESysOptionType.Falsification:
                    sysOptionEditor = new UCSysOptionWarnGoodsDefect();
                    break;
                case ESysOptionType.EfBackgroundInformation:
                    sysOptionEditor = new UCSysOptionEfBackgroundInfo();
                    break;
                case ESysOptionType.VerifyCardBySms:
                    sysOptionEditor = new UCSysOptionVerifyCardBySms();
                    break;
                case ESysOptionType.AllowNegativeAdpriceSettings:
                    sysOptionEditor = new UCSysOptionAllowNegativeAdpriceSettings();
                    break;
                case ESysOptionType.GardeliaCreateRevaluationOptPriceOnInvoice:
                    sysOptionEditor = new UCSysOptionGardeliaCreateRevaluationOptPriceOnInvoice();
                    break;
                case ESysOptionType.SurveySettings:
                    sysOptionEditor = new UCSysOptionSurveySettings();
                    break;
                case ESysOptionType.ContractControl:
                    sysOptionEditor = new UCSysOptionContractControl();
                    break;
                case ESysOptionType.Export1c:
                    sysOptionEditor = new UCSysOptionProcedureExport1c();
                    break;
                case ESysOptionType.Nortavel:
                    sysOptionEditor = new UCSysOptionNortavel();
                    break;
                case ESysOptionType.SimilarWordsSearch:
                    sysOptionEditor = new UCSysOptionSimilarWordsSearch();
                    break;
                case ESysOptionType.StockSort:
                    sysOptionEditor = new UCSysOptionStockSort();
                    break;
                case ESysOptionType.CorrectSum:
                    sysOptionEditor = new UCSysOptionCorrectSum();
                    break;
                case ESysOptionType.InformingVersionUpdate:
                    sysOptionEditor = new UCSysOptionsInformingVersionUpdate();
                    break;
                case ESysOptionType.MarginalityRangeColor:
                    sysOptionEditor = new UCSysOptionMarginalityRangesColors();
                    break;
                case ESysOptionType.InvoiceRowColors:
                    sysOptionEditor = new UCSysOptionInvoiceRowColors();
                    break;
                case ESysOptionType.MailAccessPoint:
                    sysOptionEditor = new UCSysOptionMailAccessPoint();
                    break;
                case ESysOptionType.RabbitConfiguration:
                    sysOptionEditor = new UCSysOptionsRabbitConfiguration();
                    break;
                case ESysOptionType.GoodsGroups:
                    sysOptionEditor = new UCSysOptionGoodsGroups();
                    break;
                case ESysOptionType.AutoRevaluationWithSupCheck:
                    sysOptionEditor = new UCSysOptionAutoRevaluation();
                    break;
                case ESysOptionType.RestApiConfiguration:
                    sysOptionEditor = new UCSysOptionRestApiConfiguration();
                    break;
                case ESysOptionType.DiscountSyncType:
                    sysOptionEditor = new UCDiscountSyncType();
                    break;
                case ESysOptionType.ScaleFactor:
                    sysOptionEditor = new UCSysOptionScaleFactor();
                    break;
                case ESysOptionType.GTINCertificate:
                    sysOptionEditor = new UCGTINSysOption();
                    break;
                case ESysOptionType.Assembler:
                    sysOptionEditor = new UCSysOptionAssembler();
                    break;
                case ESysOptionType.EuroasianEconomicUnionGoods:
                    sysOptionEditor = new UCSysOptionEuroasianEconomicUnionGoods();
                    break;
                case ESysOptionType.CustomerDisplayFolder:
                    sysOptionEditor = new UCSysOptionCustomerDisplayFolder();
                    break;
                case ESysOptionType.ProxyServer:
                    sysOptionEditor = new UCSysOptionProxy();
                    break;

                case ESysOptionType.LgotaRecipeFillPriority:
                    sysOptionEditor = new UCSysOptionLgotaRecipeFillPriority();
                    break;

                case ESysOptionType.LgotaOrderFillPriority:
                    sysOptionEditor = new UCSysOptionLgotaOrderFillPriority();
                    break;

                case ESysOptionType.HolidaysAndWeekends:
                    sysOptionEditor = new UCSysOptionHolidaysAndWeekends();
                    break;
                case ESysOptionType.LgotaReserveDays:
                    sysOptionEditor = new UCSysOptionLgotaReserveDays();
                    break;
                case ESysOptionType.LgotaMovingGrants:
                    sysOptionEditor = new ralraRex.Client.Core.Constants.LgotaMovings.UCSysOptionLgotaMovings();
                    break;
                case ESysOptionType.SocialCardDiscount:
                    sysOptionEditor = new UCSysOptionSocialCardDiscount();
                    break;

                case ESysOptionType.DepositedChequeDefaultLifetime:
                    sysOptionEditor = new UCSysOptionDepositedChequeDefaultLifetime();
                    break;

                case ESysOptionType.BillNumberLength:
                    sysOptionEditor = new UCSysOptionChangeBillNumberLength();
                    break;

                case ESysOptionType.PreorderPayment:
                    sysOptionEditor = new UCSysOptionPreorder();
                    break;

                case ESysOptionType.ReplicationTransportConfig:
                    sysOptionEditor = new UCSysOptionReplicationTransport();
                    break;
                case ESysOptionType.ActDisassemblingRoundExt:
                    sysOptionEditor = new UCSysOptionActDisassemblingRoundExt();
                    break;
                case ESysOptionType.GoodsGroupSortLevel:
                    sysOptionEditor = new UCSysOptionGoodsGroupSortsLevel();
                    break;
                case ESysOptionType.GoodsGroupAllowEditQty:
                    sysOptionEditor = new UCSysOptionGoodsGroupAllowEditQty();
                    break;
                case ESysOptionType.KizSendingSetting:
                    // This editor comes from a presenter factory instead of a constructor, and the
                    // focus handler binds it along a separate path.
                    sysOptionEditor = UCSysOptionKizSendingSettingPresenter.RunUCSysOptionKizSendingSetting();
                    break;
                case ESysOptionType.SettingInternetAquiring:
                    sysOptionEditor = new UCSysOptionSettingInternetAquiring();
                    break;
                case ESysOptionType.NotifyAboutUnprocActRevaluationAuto:
                    sysOptionEditor = new UCSysOptionNotifyAboutUnprocActRevaluationAuto();
                    break;
                case ESysOptionType.StoreTypeInternetOrderLot:
                    sysOptionEditor = new UCSysOptionStoreTypeInternetOrderLot();
                    break;
                case ESysOptionType.KizAutoPosting:
                    sysOptionEditor = new UCSysOptionKizAutoPosting();
                    break;
                case ESysOptionType.KizSourceForRegistratorOfDisposal:
                    sysOptionEditor = new UCSysOptionKizSourceForRegistratorOfDisposal();
                    break;
                case ESysOptionType.AutomaticMovementAfterProduction:
                    sysOptionEditor = new UCSysOptionAutomaticMovementAfterProduction();
                    break;
                case ESysOptionType.InternetOrderGardeliaParameters:
                    sysOptionEditor = new UCSysOptionInternetOrderGardeliaParameters();
                    break;
                case ESysOptionType.KizCertExpiration:
                    sysOptionEditor = new UCSysOptionKizCertExpiration();
                    break;
                case ESysOptionType.KizGoodsGroup:
                    sysOptionEditor = new UCSysOptionKizGoodsGroup();
                    break;
                case ESysOptionType.ActReturnKsfCheck:
                    sysOptionEditor = new UCSysOptionActReturnKsfCheck();
                    break;
                case ESysOptionType.RegDevice2F3Mobile:
                    sysOptionEditor = new UCSysOptionRegDevice2F3Mobile();
                    break;
                case ESysOptionType.InternetOrderGetInfo:
                    sysOptionEditor = new UCSysOptionInternetOrderGetInfo();
                    break;
                case ESysOptionType.KizPeriodExpiration:
                    sysOptionEditor = new UCSysOptionKizPeriodExpiration();
                    break;
                case ESysOptionType.ActDeductionValidationControl:
                    sysOptionEditor = new UCSysOptionActDeductionValidationControl();
                    break;
                case ESysOptionType.ElectronicReceiptsPriority:
                    sysOptionEditor = new UCSysOptionElectronicReceiptsPriority();
                    break;
                default:
                    // Types without an explicit case are found by name. The enum member's name is
                    // appended to a fixed prefix, so a member X looks for
                    // "ralraRex.Client.Core.OptionsEx.UCSysOptionX".
                    string className = "ralraRex.Client.Core.OptionsEx.UCSysOption" + sysOptionType.ToString();
                    ISysOptionEditor editor = null;
                    try
                    {
                        // Type.GetType with a name that has no assembly qualifier searches only
                        // the calling assembly and the core library, and returns null when not
                        // found.
                        var type = Type.GetType(className);
                        // A null type makes CreateInstance throw, and a type that does not
                        // implement ISysOptionEditor fails the cast; both cases end in the catch
                        // below.
                        editor = (ISysOptionEditor)Activator.CreateInstance(type);
                        // When the check fails, the previous editor would stay in the field.
                        if (editor != null)
                            sysOptionEditor = editor;
                    }
                    catch (Exception)
                    {
                        // The field is cleared before rethrowing so the leave-row, focus and
                        // closing handlers, which test sysOptionEditor for null, do not save
                        // through a stale editor.
                        sysOptionEditor = null;
                        throw;
                    }
                    break;
			}
		}

        /// <summary>
        /// Сохраняет настройку константы
        /// </summary>
        public Exception Save(Constant _selectedConstant, ISysOptionEditor sysOptionEditor)
        {
            //клонируем выбранную настройку перед сохранением
            Constant cloneSelectedConstant = _selectedConstant.DeepClone();
            //константа сохраняет свои значения в XML_DATA
            sysOptionEditor.Control2Object(_selectedConstant.SysOption);
            // The replication flag is copied before validation and comparison, so ticking only the
            // checkbox still counts as a change and is stored.
            _selectedConstant.SysOption.FOR_REPLICATION = checkForReplication.Checked;
            //валидация значения
            var validationResult = sysOptionEditor.ValidateValues();
            // Invalid input skips comparison and storage entirely.
            if (validationResult == null)
            {
                //Проиходит сравнение: если объекты не равны, сохраняем только измененные константы
                ComparisonResult result = comparer.Compare(cloneSelectedConstant, _selectedConstant);
                // The clone was taken before Control2Object, so any value the editor wrote into
                // SysOption makes the objects differ under the comparer rules.
                if (!result.AreEqual)
                {
                    // Stores only this one option; unchanged constants cause no database write.
                    sysBl.SaveValue(_selectedConstant.SysOption);
                    //локально обновляем значение константы
                    SysOptionCached.UpdateValue(_selectedConstant.SysOption.CODE, _selectedConstant.SysOption.VALUE);
                }
            }
            // Null after a successful or unneeded save, otherwise the validation exception; every
            // caller throws it.
            return validationResult;
        }
        #endregion


        /// <summary>
		/// Событие клика по строке сеткм
		/// </summary>
        private void gridView_RowClick(object sender, RowClickEventArgs e)
        {
            // контролируем клик по заголовку группы
            if (gridView.IsGroupRow(e.RowHandle))
            {
                // если группа развернута
                if (gridView.GetRowExpanded(e.RowHandle))
                    // сворачиваем группу 
                    gridView.CollapseGroupRow(e.RowHandle);
                else
                    // разворачиваем группу
                    gridView.ExpandGroupRow(e.RowHandle);
            }
        }

        /// <summary>
		/// Событие отрисовки группы
		/// </summary>
        private void gridView_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            // The grid groups by its first sort column (GroupCount is 1), so EditValue holds the
            // SORT_ORDER shared by the group.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo info = e.Info as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo;
            // The group caption is replaced by the category name for that sort order; for example,
            // an EditValue of 3 becomes the short 3 and the helper's name for it. Convert.ToInt16
            // throws for values beyond the short range.
            info.GroupText = SysConstCategoriesHelper.Instance.GetCategoryNameBySortOrderName(Convert.ToInt16(info.EditValue));
        }

        /// <summary>
        /// Runs when the find panel filter changes, because filtering can leave groups collapsed.
        /// </summary>
        private void gridView_ColumnFilterChanged(object sender, EventArgs e)
        {
            // Groups are expanded again so that the matches are visible.
            gridView.ExpandAllGroups();
            // Focus moves to row handle 0; when this changes the focused row, the focus handler
            // saves the previous constant first.
            gridView.FocusedRowHandle = 0;
        }
		#region Инстант фидбэк интерфейс


		/// <summary>
		/// The source asks for its data here and receives the same list instance Load built, sorted
		/// by NAME as set in the designer.
		/// </summary>
		private void pLinqInstantFeedbackSource1_GetEnumerable(object sender, GetEnumerableEventArgs e)
		{
			// Removing or adding constants in listConstant after this point changes what the
			// source enumerates the next time it asks.
			e.Source = listConstant;
		}
		#endregion

		/// <summary>
		/// Событие изменения строки в таблице констант
		/// </summary>
		private void gridView_BeforeLeaveRow(object sender, RowAllowEventArgs e)
        {
            // Group rows hold no Constant, so leaving them never triggers a save.
            if (!gridView.IsGroupRow(e.RowHandle))
            {
                // The row being left, identified by the event's handle rather than by the current
                // focus.
                var _selectedConstant = gridView.GetRow(e.RowHandle) as Constant;

                // Before the first editor exists, or after a failed editor lookup, leaving a row
                // saves nothing.
                if (_selectedConstant != null && sysOptionEditor != null)
                {
                    // Validates and stores the row before focus moves away.
                    var validationResult = Save(_selectedConstant, sysOptionEditor);
                    if (validationResult != null)
                    {
                        // Allow set to false keeps focus on the invalid row; the exception is then
                        // thrown to report the error.
                        e.Allow = false;


                        throw validationResult;
                    }
                }
            }
        }

        /// <summary>
        /// Constant whose editor is currently shown, kept so the focus handler can save it before
        /// switching. It is updated only when a data row gets focus, so after a group row is
        /// focused it still holds the last data row.
        /// </summary>
        private Constant focusedRow;

        /// <summary>
		/// Событие изменения активной строки в таблице констант
		/// </summary>
        private void gridView_FocusedRowObjectChanged(object sender, FocusedRowObjectChangedEventArgs e)
        {
            // This save repeats the BeforeLeaveRow one when the user moves between rows. On the
            // second pass the clone already equals the constant, so the comparison finds no
            // difference and nothing is written twice.
            if (focusedRow != null && sysOptionEditor != null)
            {
                var validationResult = Save(focusedRow, sysOptionEditor);
                if (validationResult != null)
                {
                    // Thrown before the panel is cleared, so the invalid constant's editor stays
                    // on screen.
                    throw validationResult;
                }
            }


			// The old editor is taken off the panel and the description cleared before the new row
			// is examined. A focused group row therefore shows an empty panel.
			xtraScrollableControlValues.Controls.Clear();
            memoEditDescription.ResetText();
            if (!gridView.IsGroupRow(e.FocusedRowHandle))
            {
                var _selectedConstant = gridView.GetFocusedRow() as Constant;
                // Recorded before the null check, so a non-Constant row also resets focusedRow to
                // null.
                focusedRow = _selectedConstant;
                if (_selectedConstant != null)
                {
                    // Fills sysOptionEditor with a new editor for this constant's option type; a
                    // failed name lookup throws from here.
                    GetSysOptionEditor(_selectedConstant);
                    memoEditDescription.Text = _selectedConstant.DESCRIPTION;
                    // Read-only constants still show their editor, but disabled.
                    sysOptionEditor.Control.Enabled = !_selectedConstant.IS_READONLY;
                    // Each editor is placed at the top-left of the scrollable panel with a
                    // 10-pixel margin.
                    sysOptionEditor.Control.Top = 10;
                    sysOptionEditor.Control.Left = 10;
                    // For this editor the values are bound before the control is added to the
                    // panel, then the method returns. Every other editor is added first and bound
                    // afterwards.
                    if (sysOptionEditor is UCSysOptionKizSendingSetting)
                    {
                        sysOptionEditor.Object2Control(_selectedConstant.SysOption);
                        // The checkbox shows the stored replication flag; Save reads it back into
                        // FOR_REPLICATION.
                        checkForReplication.Checked = _selectedConstant.SysOption.FOR_REPLICATION;
						xtraScrollableControlValues.Controls.Add(sysOptionEditor.Control);
                        return;
                    }

                    // The control is added before binding, so Object2Control runs on a control
                    // that is already part of the form.
                    xtraScrollableControlValues.Controls.Add(sysOptionEditor.Control);

                    // Loads the constant's current values into the new editor; Save later copies
                    // them back with Control2Object.
                    sysOptionEditor.Object2Control(_selectedConstant.SysOption);
                    // Set after binding, like in the branch above, so the checkbox always matches
                    // the constant now shown.
                    checkForReplication.Checked = _selectedConstant.SysOption.FOR_REPLICATION;
                }
            }
        }
    }
}
