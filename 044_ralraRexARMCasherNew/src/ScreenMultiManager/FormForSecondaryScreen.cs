/*
 * Runs the customer-facing window of the till: it shows the current cheque's items, its total and
 * change, an optional payment QR code, a loyalty-points plate and two promotion grids, and it
 * rotates advertising images. The layout is a seven-row table. Rows 0 to 4 hold the cheque grid,
 * footer, points plate, personal grid and common grid, and they are hidden by setting their height
 * to 0. They are shown again by ShowPanelFooter, ShowPlateMyHealth and AdjustVerticalSize, which
 * sizes a row to fit its grid's content. The constructor starts with every info row collapsed,
 * leaving only the picture. RefreshData fills the grids and labels, switches the advert between
 * full and half size, then resizes the rows, while Clear collapses everything back. Calls from
 * other threads, including the slider timer, are passed to the UI thread before they touch any
 * control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors;
using ralraRex.ARMCasher.BusinessObjects;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using System.Timers;
using ralraRex.MetaData.Extensions.UI;
using DevExpress.XtraPrinting.BarCode;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.Hosts;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasherNew.ScreenMultiManager
{
    /// <summary>
    /// Класс информации для покупателя
    /// </summary>
    public partial class FormForSecondaryScreen : XtraForm
    {
        #region FinalField

        /// <summary>
        /// Standard numeric format with group separators and the culture's default decimal digits,
        /// always applied with the current thread culture in RefreshData.
        /// </summary>
        private const string moneyFormatMask = "N";
        /// <summary>
        /// Label text is compared with this value before writing, so a label already showing zero
        /// is not rewritten. It matches the initial text set in the designer.
        /// </summary>
        private const string moneyZeroText = "0,00";
        /// <summary>
        /// Relative path, so it resolves against the process working directory. LoadImages reads
        /// the Album100, Album50, Book100 and Book50 subfolders beneath it.
        /// </summary>
        private const string RootFolder = "Advertisement";

        #region ballMyHealth

        /// <summary>
        /// Both captions are placed in front of point amounts by RefreshData using "{0} : {1:F0}".
        /// </summary>
        private const string captionTotalBallMyHealth = "Баллы \"Моё здоровье\"";
        private const string captionAccessedBallMyHealth = "Доступно для списания баллов";

        #endregion ballMyHealth

        #endregion FinalField

        #region fields

        /// <summary>
        /// The cheque whose items are bound to the grid. RefreshData replaces it when none is held
        /// or its ID_CHEQUE_GLOBAL differs, and Clear sets it to null.
        /// </summary>
        private ralraRex.ARMCasher.BusinessObjects.CHEQUE _chequeCurent;

        #region slider fields
        /// <summary>
        /// Milliseconds between slides, so each image stays for 15 seconds.
        /// </summary>
        private int sliderTime = 15000;
        /// <summary>
        /// Index into whichever image list is current. OnTimer increments it, and SetImage(IList)
        /// wraps it back to 0 once it reaches the list's count.
        /// </summary>
        private int _imgCounter;
        /// <summary>
        /// Static, so it is shared by every instance of this form. The constructor creates and
        /// starts it only when the slider is enabled.
        /// </summary>
        private static System.Timers.Timer _timer;
        /// <summary>
        /// True when the screen is taller than it is wide. In that case SetImage picks the Book
        /// lists.
        /// </summary>
        private bool _album;
        /// <summary>
        /// True while the advert fills the screen, which selects the 100-size lists. False in half
        /// mode, while cheque items are shown.
        /// </summary>
        private bool _fullMode;
        /// <summary>
        /// Read once from configuration. When it is false the four image lists stay null and no
        /// timer is created.
        /// </summary>
        private readonly bool _useSlider;
        /// <summary>
        /// These four lists cover large and small images, each in landscape and portrait. They are
        /// filled from Album100, Album50, Book100 and Book50.
        /// </summary>
        private readonly List<Image> _largeSizeImages;
        private readonly List<Image> _smallSizeImages;
        private readonly List<Image> _largeSizeImagesBook;
        private readonly List<Image> _smallSizeImagesBook;
        #endregion slider fields

        /// <summary>
        /// Switches on the coloured theme, the promotion grids and the points plate. It also makes
        /// slides go to BackgroundImage instead of Image.
        /// </summary>
        private bool showLoyaltyAttributes;
        #endregion fields

        #region Constructor

        public FormForSecondaryScreen()
        {
            // Must run first, because everything below touches controls that it creates.
            InitializeComponent();

            // Whenever this window is activated, shown or entered, focus is handed straight back
            // to the main form.
            Activated += ActivateMainScreen;
            Shown += ActivateMainScreen;
            Enter += ActivateMainScreen;

            // SystemEvents is static, so this subscription keeps the form referenced until
            // FormClosing removes it.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            
            _useSlider = ralraRex.ARMCommon.Config.AppConfigManager.UseSecondDisplaySlider;
            if (_useSlider)
            {
                // Missing folders are created, and any failure while loading yields an empty list
                // instead of an exception.
                _largeSizeImages = LoadImages("Album100");
                _smallSizeImages = LoadImages("Album50");
                _largeSizeImagesBook = LoadImages("Book100");
                _smallSizeImagesBook = LoadImages("Book50");

                _fullMode = true;

                // Elapsed fires on a thread-pool thread, which is why OnTimer re-posts itself to
                // the UI thread.
                _timer = new System.Timers.Timer();
                _timer.AutoReset = true;
                _timer.Interval = sliderTime;
                _timer.Elapsed += OnTimer;
                _timer.Start();
            }

            showLoyaltyAttributes = AppConfigurator.AptekaInSymevan;

            // Both branches of ApplySettings end in ShowOnlyPicture, so the form opens with only
            // the picture visible.
            ApplySettings();
        }

        #endregion Constructor
        #region Colors

        /// <summary>
        /// Used only by the loyalty theme in ApplySettings.
        /// </summary>
        private Color colorTextSymevan = Color.FromArgb(54, 85, 122);
        private Color colorBackground = Color.FromArgb(238, 254, 254);
        private Color colorHeader = Color.FromArgb(197, 214, 248);

        #endregion Colors

        /// <summary>
        /// The loyalty branch recolours labels, grids and column headers and attaches the
        /// header-drawing handlers, then returns early. The other branch only restyles the cheque
        /// grid caption. Both leave the info rows collapsed.
        /// </summary>
        private void ApplySettings()
        {
            if (showLoyaltyAttributes)
            {
                labelControlTotalSumTitle.ForeColor = colorTextSymevan;
                labelControlChangeTitle.ForeColor = colorTextSymevan;
                labelControlTotalSum.ForeColor = colorTextSymevan;
                labelControlChange.ForeColor = colorTextSymevan;

                panelFooter.BackColor = colorBackground;

                // This is later overwritten by SetScreen, which shows the caption in half mode and
                // hides it in full mode.
                gridViewChequeInfo.OptionsView.ShowViewCaption = true;
                gridViewChequeInfo.Appearance.ViewCaption.BackColor = colorBackground;
                gridViewChequeInfo.Appearance.ViewCaption.BackColor2 = colorBackground;
                gridViewChequeInfo.Appearance.ViewCaption.ForeColor = colorTextSymevan;
                gridViewChequeInfo.Appearance.Empty.BackColor = colorBackground;
                gridViewChequeInfo.Appearance.Empty.BackColor2 = colorBackground;
                gridViewChequeInfo.Appearance.Row.BackColor = colorBackground;
                gridViewChequeInfo.Appearance.Row.BackColor2 = colorBackground;

                gridViewPersonalSentence.Appearance.ViewCaption.BackColor = colorBackground;
                gridViewPersonalSentence.Appearance.ViewCaption.BackColor2 = colorBackground;
                gridViewPersonalSentence.Appearance.ViewCaption.ForeColor = colorTextSymevan;
                gridViewPersonalSentence.Appearance.Empty.BackColor = colorBackground;
                gridViewPersonalSentence.Appearance.Empty.BackColor2 = colorBackground;
                gridViewPersonalSentence.Appearance.Row.BackColor = colorBackground;
                gridViewPersonalSentence.Appearance.Row.BackColor2 = colorBackground;

                gridViewCommonRecomendations.Appearance.ViewCaption.BackColor = colorBackground;
                gridViewCommonRecomendations.Appearance.ViewCaption.BackColor2 = colorBackground;
                gridViewCommonRecomendations.Appearance.ViewCaption.ForeColor = colorTextSymevan;
                gridViewCommonRecomendations.Appearance.Empty.BackColor = colorBackground;
                gridViewCommonRecomendations.Appearance.Empty.BackColor2 = colorBackground;
                gridViewCommonRecomendations.Appearance.Row.BackColor = colorBackground;
                gridViewCommonRecomendations.Appearance.Row.BackColor2 = colorBackground;

                gridControlChequeInfo.LookAndFeel.UseDefaultLookAndFeel = false;
                gridControlChequeInfo.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
                gridPersonalSentence.LookAndFeel.UseDefaultLookAndFeel = false;
                gridPersonalSentence.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
                gridCommonRecomendations.LookAndFeel.UseDefaultLookAndFeel = false;
                gridCommonRecomendations.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;

                // These header colours appear because the CustomDrawColumnHeader handlers attached
                // below turn on AllowColoring for any column whose header BackColor is set.
                colGOODS_NAME.AppearanceHeader.BackColor = colorHeader;
                colGOODS_NAME.AppearanceHeader.BackColor2 = colorHeader;
                colQUANTITY.AppearanceHeader.BackColor = colorHeader;
                colQUANTITY.AppearanceHeader.BackColor2 = colorHeader;
                colPRICE.AppearanceHeader.BackColor = colorHeader;
                colPRICE.AppearanceHeader.BackColor2 = colorHeader;
                colSUMM.AppearanceHeader.BackColor = colorHeader;
                colSUMM.AppearanceHeader.BackColor2 = colorHeader;

                colPersonalSentenceGoodsName.AppearanceHeader.BackColor = colorHeader;
                colPersonalSentenceGoodsName.AppearanceHeader.BackColor2 = colorHeader;
                colPersonalSentencePrice.AppearanceHeader.BackColor = colorHeader;
                colPersonalSentencePrice.AppearanceHeader.BackColor2 = colorHeader;

                colCommonRecomendationsGoodsName.AppearanceHeader.BackColor = colorHeader;
                colCommonRecomendationsGoodsName.AppearanceHeader.BackColor2 = colorHeader;
                colCommonRecomendationsPrice.AppearanceHeader.BackColor = colorHeader;
                colCommonRecomendationsPrice.AppearanceHeader.BackColor2 = colorHeader;


                gridViewChequeInfo.CustomDrawColumnHeader += gridViewChequeInfo_CustomDrawColumnHeader;
                gridViewPersonalSentence.CustomDrawColumnHeader += gridViewPersonalSentence_CustomDrawColumnHeader;
                gridViewCommonRecomendations.CustomDrawColumnHeader += gridViewCommonRecomendations_CustomDrawColumnHeader;

                // The return keeps the caption styling below from replacing the loyalty colours.
                ShowOnlyPicture();
                return;
            }


            gridViewChequeInfo.OptionsView.ShowViewCaption = true;
            // The caption takes the total label's colour and font, which the designer sets to dark
            // red bold Georgia 21.75.
            gridViewChequeInfo.Appearance.ViewCaption.ForeColor = labelControlTotalSum.ForeColor;
            gridViewChequeInfo.Appearance.ViewCaption.Font = labelControlTotalSum.Font;

            ShowOnlyPicture();
        }

        /// <summary>
        /// Collapses rows 0 to 4, leaving row 5 with pictureBox1 and the 20-pixel row 6.
        /// </summary>
        private void ShowOnlyPicture()
        {
            HideGridChequeInfo();
            HidePanelFooter();
            HidePlateMyHealth();
            HideGridPersonalAdditions();
            HideGridCommonRecomendations();
        }

        private void HideGridChequeInfo()
        {
            // The grid stays visible but gets no height. AdjustVerticalSize restores it, because
            // row 0 is its default target.
            tableLayoutPanel.RowStyles[0].Height = 0;
        }

        private void HidePanelFooter()
        {
            panelFooter.Visible = false;
            // ShowPanelFooter reverses this by setting the height to 95.
            tableLayoutPanel.RowStyles[1].Height = 0;
        }

        private void HidePlateMyHealth()
        {
            pbBallMyHealth.Visible = false;
            labelTotalBallMyHealth.Visible = false;
            labelAccessedBallMyHealth.Visible = false;
            // The designer gave this row 61 pixels. ShowPlateMyHealth restores it at 75.
            tableLayoutPanel.RowStyles[2].Height = 0;
            
        }
        private void HideGridPersonalAdditions()
        {
            // Rows 3 and 4 get height again only from AdjustVerticalSize.
            tableLayoutPanel.RowStyles[3].Height = 0;
        }

        private void HideGridCommonRecomendations()
        {
            tableLayoutPanel.RowStyles[4].Height = 0;
        }

        /// <summary>
        /// Only RefreshData calls this. Once shown, the plate stays until ShowOnlyPicture hides it
        /// again.
        /// </summary>
        private void ShowPlateMyHealth()
        {
            pbBallMyHealth.Visible = true;
            labelTotalBallMyHealth.Visible = true;
            labelAccessedBallMyHealth.Visible = true;
            labelTotalBallMyHealth.Visible = true;
            labelAccessedBallMyHealth.Visible = true;
            tableLayoutPanel.RowStyles[2].Height = 75;
        }

        private void ShowPanelFooter()
        {
            panelFooter.Visible = true;
            tableLayoutPanel.RowStyles[1].Height = 95;
        }

     

        /// <summary>
        /// The plate's visibility serves as the switch for whether the personal grid is resized in
        /// AdjustGridsVerticalSize.
        /// </summary>
        private bool ShowAttributesSailplay()
        {
            return pbBallMyHealth.Visible;
        }

        /// <summary>
        /// Each call builds a new cache manager over MemoryCache.Default and reports whether the
        /// compensated-discount cache has any entry.
        /// </summary>
        private bool AnyCompensatedDiscount()
        {
            var cacheManager = new ralraRex.ARMCacheManager.MemoryCacheManager(System.Runtime.Caching.MemoryCache.Default);
            var cache = new ralraRex.ARMBusinessLogic.Caches.CompensatedDiscountCashes.CompensatedDiscountCache(cacheManager).GetCache();

            return cache.Any();
        }

        /// <summary>
        /// This handler and the two below are identical. They skip calls without a column and allow
        /// colouring of any header whose BackColor is not Color.Empty.
        /// </summary>
        private void gridViewChequeInfo_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null)
                return;

            if (e.Column.AppearanceHeader.BackColor != Color.Empty)
            {
                e.Info.AllowColoring = true;
            }
        }

        private void gridViewCommonRecomendations_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null)
                return;

            if (e.Column.AppearanceHeader.BackColor != Color.Empty)
            {
                e.Info.AllowColoring = true;
            }
        }

        private void gridViewPersonalSentence_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null)
                return;

            if (e.Column.AppearanceHeader.BackColor != Color.Empty)
            {
                e.Info.AllowColoring = true;
            }
        }

        /// <summary>
        /// Reads only *.jpg files. Each file is decoded and copied into a new Bitmap and the
        /// decoded one disposed, so the file is not held open by GDI+. Any exception drops
        /// everything loaded so far and returns an empty list.
        /// </summary>
        private List<Image> LoadImages(string source)
        {
            try
            {
                const string mask = "*.jpg";
                List<Image> result = new List<Image>();

                // Creating the folder first means GetFiles does not throw on a fresh install.
                // CreateDirectory does nothing if the folder exists.
                Directory.CreateDirectory(Path.Combine(RootFolder, source));

                var files = Directory.GetFiles(Path.Combine(RootFolder, source), mask);

                foreach (var file in files)
                {
                    using (var bitmap = new Bitmap(file))
                    {
                        result.Add(new Bitmap(bitmap));
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return new List<Image>();
            }
        }

        /// <summary>
        /// Called on a pool thread. BeginInvoke queues the same handler on the UI thread without
        /// blocking the timer, and only that second pass advances the counter and changes the
        /// picture.
        /// </summary>
        private void OnTimer(Object source, ElapsedEventArgs args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ElapsedEventHandler(OnTimer), source, args);
                return;
            }
            _imgCounter++;
            SetImage();
        }

        /// <summary>
        /// With the slider on, the current mode is reapplied, which re-reads orientation and
        /// picture size. Without it the form takes half the width and half the height of its
        /// screen, while Load uses the full width.
        /// </summary>
        void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (_useSlider)
            {
                if (_fullMode)
                    FullSizeAdvert();
                else
                    HalfSizeAdvert();
            }
            else
            {
                Screen curScreen = Screen.FromControl(this);
                Size = new Size(curScreen.Bounds.Width / 2, curScreen.Bounds.Height / 2);
            }
        }

        /// <summary>
        /// Removes the static display-settings handler and the three focus handlers added in the
        /// constructor.
        /// </summary>
        private void FormForSecondaryScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            Activated -= ActivateMainScreen;
            Shown -= ActivateMainScreen;
            Enter -= ActivateMainScreen;
        }

        /// <summary>
        /// Picks the first open BaseFocusedForm, if any, and activates it through PerformSafely.
        /// </summary>
        private void ActivateMainScreen(object sender, EventArgs e)
        {
            var mainForm = Application.OpenForms.OfType<BaseFocusedForm>().FirstOrDefault();
            if (mainForm != null)
                mainForm.PerformSafely(() => { mainForm.Activate(); });
        }

        #region Methods

        /// <summary>
        /// Очистить данные seconsScreen
        /// </summary>
        public void Clear()
        {
            // Grids and labels are reset only when a cheque is held. The picture-only layout and
            // the full-size advert below are applied on every call.
            if (_chequeCurent != null)
            {
                _chequeCurent = null;
                //очищаем чек
                gridControlChequeInfo.PerformSafely(() => gridControlChequeInfo.DataSource = null);
                gridControlChequeInfo.PerformSafely(() => gridControlChequeInfo.RefreshDataSource());

                RefreshGrid(gridPersonalSentence, null);
                RefreshGrid(gridCommonRecomendations, null);

                // With the cheque data source now null, ChequeEmpty is true and this returns
                // without resizing anything.
                AdjustGridsVerticalSize();

                //очищаем полях где выводили сумму и сдачу
                if (String.Compare(labelControlTotalSum.Text, moneyZeroText) != 0)
                    labelControlTotalSum.PerformSafely(() => labelControlTotalSum.Text = moneyZeroText);

                if (String.Compare(labelControlChange.Text, moneyZeroText) != 0)
                    labelControlChange.PerformSafely(() => labelControlChange.Text = moneyZeroText);
            }

            ShowOnlyPicture();

            if (_useSlider)
                FullSizeAdvert();
        }

        /// <summary>
        /// Обновить данные по текущему чеку
        /// </summary>
        /// <param name="cheque">Текущий чек</param>
        /// <param name="showItemsNames">Показывать ли названия позиций в чеке</param>
        public void RefreshData(ralraRex.ARMCasher.BusinessObjects.CHEQUE cheque, bool showItemsNames, List<Promotion> promotionList, decimal? discountSum = null, decimal? maxAllowSum = null)
        {
            // Invoke is synchronous, so a caller on another thread waits until the UI thread has
            // finished this same method.
            if (InvokeRequired)
            {
                Invoke(new RefreshDataHandler(RefreshData), cheque, showItemsNames, promotionList, discountSum, maxAllowSum);
                return;
            }

            //Вывод суммы чека
            labelControlTotalSum.PerformSafely(() => labelControlTotalSum.Text = cheque.SUMM.ToString(moneyFormatMask, System.Threading.Thread.CurrentThread.CurrentCulture));

            //Вывод сдачи
            decimal change = cheque.Recive - cheque.SUMM;
            // Zero or negative change, as when nothing or too little was received, shows zero. For
            // example, Recive 1000 and SUMM 845.50 gives 154.50, displayed as "154,50" in a
            // culture that uses a comma as the decimal separator.
            if (change <= 0)
            {
                if (String.Compare(labelControlChange.Text, moneyZeroText) != 0)
                    labelControlChange.PerformSafely(() => labelControlChange.Text = moneyZeroText);
            }
            else
            {
                string changeString = change.ToString(moneyFormatMask, System.Threading.Thread.CurrentThread.CurrentCulture);
                if (String.Compare(labelControlChange.Text, changeString) != 0)
                    labelControlChange.PerformSafely(() => labelControlChange.Text = changeString);
            }

            //Вывод покупок
            if (_chequeCurent == null)
            {
                // When the incoming cheque has the same ID_CHEQUE_GLOBAL, the earlier object is
                // kept. The items below then come from that object, while the totals above come
                // from the argument.
                _chequeCurent = cheque;
            }
            else if (_chequeCurent.ID_CHEQUE_GLOBAL != cheque.ID_CHEQUE_GLOBAL)
            {
                _chequeCurent = cheque;
            }

            // Подготовка списка покупок
            List<CHEQUE_ITEM> dataSource = new List<CHEQUE_ITEM>();
            //если показываем списки с номером позиции, то получилось лучше более
            //громоздкое построение dataSource, которое учитывает все атрибуты чека, но
            //заменяет названия позиций в них их порядковыми номерами
            if (!showItemsNames)
            {
                // Items are cloned so that renaming them does not change the cheque itself. Three
                // items become "Позиция товара № 1", "№ 2" and "№ 3", because i is incremented
                // after use.
                int i = 1;
                foreach (CHEQUE_ITEM ci in _chequeCurent.CHEQUE_ITEMS)
                {
                    CHEQUE_ITEM cic = (CHEQUE_ITEM)ci.Clone();
                    cic.GOODS_NAME = "Позиция товара № " + i++;
                    dataSource.Add(cic);
                }
            }
            else
            {
                // The grid is bound to the cheque's own item list, not a copy.
                dataSource = _chequeCurent.CHEQUE_ITEMS;
            }

            if (_useSlider)
            {
                // While the cheque has items, the advert shrinks to half size and the cheque
                // caption is shown. With no items the advert fills the screen.
                if (dataSource.Any())
                {
                    HalfSizeAdvert();
                }
                else
                {
                    FullSizeAdvert();
                }
            }

            gridControlChequeInfo.PerformSafely(() => gridControlChequeInfo.DataSource = dataSource);
            gridControlChequeInfo.PerformSafely(() => gridControlChequeInfo.RefreshDataSource());

            // The QR code comes from the argument cheque, not from _chequeCurent.
            AddQRCode(cheque);

            if (showLoyaltyAttributes)
            {

                // Additions of every promotion are flattened. Those of type Getted feed the
                // personal grid and those of type DiscountSail feed the common grid.
                var promotions = promotionList.SelectMany(x => x.Additions);
                var giftPositions = promotions.Where(x => x.Type2 == ralraRex.ARMBusinessLogic.PROMOTION_ITEM.EType2.Getted);
                var sailPositions = promotions.Where(x => x.Type2 == ralraRex.ARMBusinessLogic.PROMOTION_ITEM.EType2.DiscountSail);

                // StockDetailComparer removes duplicate stock details, so a product that appears
                // in several promotions is listed once.
                var giftStockDetails = giftPositions.Select(x => x.StockDetail).Distinct(new StockDetail.StockDetailComparer());
                var sailStockDetails = sailPositions.Select(x => x.StockDetail).Distinct(new StockDetail.StockDetailComparer());

                RefreshGrid(gridPersonalSentence, giftStockDetails);
                RefreshGrid(gridCommonRecomendations, sailStockDetails);

                //Баллы Моё здоровье
                var hasClubPrograms = true;
                var hasMyHealthProgram = false;
                // True when any loyalty program entry has the key LoyaltyType.IdecicMyHealth.
                if (_chequeCurent != null && _chequeCurent.LoyaltyPrograms != null)
                {
                    var MyHealthProgram =
                        _chequeCurent.LoyaltyPrograms.Where(lp => lp.Key == LoyaltyType.IdecicMyHealth);

                    hasMyHealthProgram = MyHealthProgram.Any();
                }

                // This reduces to maxAllowSum.HasValue || discountSum.HasValue ||
                // !hasMyHealthProgram. With both amounts null and the program present, it is false
                // and the labels keep their previous text.
                hasClubPrograms = (maxAllowSum.HasValue
                || discountSum.HasValue 
                || (maxAllowSum.HasValue
                || discountSum.HasValue 
                || !hasMyHealthProgram));

                if (hasClubPrograms)
                {
                    // maxAllowSum goes to the total label and discountSum to the available label,
                    // with null shown as 0. F0 prints no decimals, so 250.7 appears as 251.
                    labelTotalBallMyHealth.Text = string.Format("{0} : {1:F0}", captionTotalBallMyHealth, (maxAllowSum.HasValue? maxAllowSum: 0));
                    labelAccessedBallMyHealth.Text = string.Format("{0} : {1:F0}", captionAccessedBallMyHealth, (discountSum.HasValue? discountSum : 0));
                }
                

                // With neither amount given, the plate is shown only if the compensated-discount
                // cache has entries and the cheque has items. Nothing here ever hides the plate.
                if (maxAllowSum.HasValue || discountSum.HasValue)
                {
                    if (!pbBallMyHealth.Visible)
                        ShowPlateMyHealth();
                }
                else
                {
                    if (AnyCompensatedDiscount()
                    && _chequeCurent != null
                    && _chequeCurent.CHEQUE_ITEMS.Count > 0)
                    {
                        ShowPlateMyHealth();
                    }
                }
            }

            // Runs last, so the row heights match the data just bound.
            AdjustGridsVerticalSize();
        }

        /// <summary>
        /// With a payment code, column 0 is restored to 143 pixels and a new generator is set with
        /// error correction H and automatic version, replacing the fixed Version4 from the
        /// designer. Without one, column 0 gets zero width and the control is hidden.
        /// </summary>
        private void AddQRCode(CHEQUE cheque)
        {
            if (!string.IsNullOrEmpty(cheque.PaymentQRCode))
            {
                tableLayoutPanel.ColumnStyles[0].Width = 143;
                barCodeControl.Visible = true;
                barCodeControl.Text = cheque.PaymentQRCode;
                
                var symbology = new QRCodeGenerator();
                barCodeControl.Symbology = symbology;
                symbology.CompactionMode = QRCodeCompactionMode.Byte;
                symbology.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.H;
                symbology.Version = QRCodeVersion.AutoVersion;
            }
            else
            {
                tableLayoutPanel.ColumnStyles[0].Width = 0;
                barCodeControl.Visible = false;
            }
        }

        /// <summary>
        /// Does nothing while the cheque is empty, so rows collapsed by ShowOnlyPicture stay
        /// collapsed. The common grid is resized whenever the loyalty theme is on, but the personal
        /// grid only once the points plate is visible.
        /// </summary>
        private void AdjustGridsVerticalSize()
        {
          
            if (!ChequeEmpty())
            {
                //корректируем размер грида чека
                AdjustVerticalSize(gridViewChequeInfo);
                ShowPanelFooter();
                if (showLoyaltyAttributes)
                {
                    //корректируем размер грида персонального предложения
                    if (ShowAttributesSailplay())
                        AdjustVerticalSize(gridViewPersonalSentence);

                    //корректируем размер грида общих рекомендаций
                    AdjustVerticalSize(gridViewCommonRecomendations);
                }
            }
        }

        /// <summary>
        /// The cast holds because RefreshData always binds a List&lt;CHEQUE_ITEM&gt; and Clear
        /// binds null.
        /// </summary>
        private bool ChequeEmpty()
        {
            return
                gridControlChequeInfo.DataSource == null ||
                gridControlChequeInfo.DataSource != null && ((List<CHEQUE_ITEM>)gridControlChequeInfo.DataSource).Count == 0;
        }

        /// <summary>
        /// Used for the promotion grids. A null source empties a grid, as Clear does.
        /// </summary>
        private void RefreshGrid(GridControl grid, object dataSource)
        {
            grid.PerformSafely(() => grid.DataSource = dataSource);
            grid.PerformSafely(() => grid.RefreshDataSource());
        }

        private void gridViewChequeInfo_RowCountChanged(object sender, EventArgs e)
        {
            gridViewChequeInfo.MoveLast();
        }

        #endregion Methods

        /// <summary>
        /// Without the slider the form spans the full width and half the height of the screen it is
        /// on.
        /// </summary>
        private void FormForSecondaryScreen_Load(object sender, EventArgs e)
        {
            if (_useSlider)
                FullSizeAdvert();
            else
            {

                Screen curScreen = Screen.FromControl(this);
                Size = new Size(curScreen.Bounds.Width, curScreen.Bounds.Height / 2);
            }
        }
        #region slider

        /// <summary>
        /// Mirrors RefreshData's signature so that Invoke can call it again on the UI thread.
        /// Invoke passes all five arguments explicitly, so the defaults are never used there.
        /// </summary>
        private delegate void RefreshDataHandler(ARMCasher.BusinessObjects.CHEQUE cheque, bool showItemsNames, List<Promotion> promotionList, decimal? discountSum = null, decimal? maxAllowSum = null);

        /// <summary>
        /// Marshals to the UI thread, then re-reads screen orientation and shows the slide for the
        /// current mode. Outside the loyalty theme it also sizes the picture to the whole screen or
        /// to half of each side. For a 1920x1080 screen in half mode that is 960x540.
        /// </summary>
        private void SetScreen(bool panelControlHeaderVisible)
        {
            if (InvokeRequired)
            {
                var action = new Action<bool>(SetScreen);
                Invoke(action, panelControlHeaderVisible);
                return;
            }
            
            var curScreen = Screen.FromControl(this);
            // A 1080x1920 portrait screen gives true, which selects the Book lists.
            _album = curScreen.Bounds.Width < curScreen.Bounds.Height;

            gridViewChequeInfo.OptionsView.ShowViewCaption = panelControlHeaderVisible;
            SetImage();

            if (!showLoyaltyAttributes)
                pictureBox1.Size = _fullMode ? new Size(curScreen.Bounds.Width, curScreen.Bounds.Height) : new Size(curScreen.Bounds.Width / 2, curScreen.Bounds.Height / 2);
        }

        public void FullSizeAdvert()
        {
            // The mode must be set before SetScreen, because SetImage reads _fullMode to choose a
            // list.
            _fullMode = true;
            SetScreen(false);
        }

        public void HalfSizeAdvert()
        {
            _fullMode = false;
            SetScreen(true);
        }

        /// <summary>
        /// For example, full mode on a landscape screen uses _largeSizeImages (Album100), and half
        /// mode on a portrait screen uses _smallSizeImagesBook (Book50). CenterImage draws the
        /// slide at its own size instead of the Zoom set in the designer.
        /// </summary>
        private void SetImage()
        {
            if (_fullMode && !_album)
                SetImage(_largeSizeImages);
            else if (_fullMode && _album)
                SetImage(_largeSizeImagesBook);
            else if (!_fullMode && !_album)
                SetImage(_smallSizeImages);
            else if (!_fullMode && _album)
                SetImage(_smallSizeImagesBook);

            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
        }

        private void SetImage(IList<Image> collection)
        {
            // With three images the counter runs 0, 1, 2, and then 3 wraps to 0. This also resets
            // it after switching to a shorter list. An empty list leaves it at 0 and clears the
            // picture.
            if (collection.Count <= _imgCounter)
            {
                _imgCounter = 0;
            }

            try
            {
                // The loyalty theme puts the slide in BackgroundImage, which the designer lays out
                // with Zoom. Otherwise the slide goes to Image.
                if (showLoyaltyAttributes)
                    pictureBox1.BackgroundImage = collection.Count > 0
                    ? collection[_imgCounter]
                    : null;
                else
                {
                    pictureBox1.Image = collection.Count > 0
                   ? collection[_imgCounter]
                   : null;
                }
            }
            catch (Exception)
            {
                // just do not set a random image
            }
        }

        #endregion slider

        #region AdjustVerticalSize

        /// <summary>
        /// Подогнать вертикальный размер грида по размеру данных
        /// </summary>
        public void AdjustVerticalSize(GridView gridView)
        {
            // Measuring against a 10000x10000 area returns the height the grid needs to show all
            // its rows.
            var viewInfo = (GridViewInfo)gridView.GetViewInfo();
            int gridHeight = viewInfo.CalcRealViewHeight(new Rectangle(0, 0, 10000, 10000), true);

            int RowInfoHeight = 0;
            int rowIndex = 0;
            int ExtendedValueTop = 0;
            // RowsInfo holds only rows laid out on screen, so the focused row may not be among
            // them; when it is not, or the grid has no rows, RowInfoHeight stays 0 and no extra height is added.
            var focusedRowInfo = viewInfo.RowsInfo.Count > 0 ? viewInfo.RowsInfo.FindRow(gridView.FocusedRowHandle) : null;
            RowInfoHeight = focusedRowInfo != null ? focusedRowInfo.Bounds.Height : 0;

            if (gridView == gridViewChequeInfo)
            {
                // The extra height depends on the view. With 40-pixel rows the cheque grid gets
                // 120 extra pixels and the two promotion grids get 10. Any other view falls
                // through with rowIndex 0 and no extra height.
                ExtendedValueTop = 3 * RowInfoHeight;
            }
            else
            {
                if (gridView == gridViewPersonalSentence)
                {
                    rowIndex = 3;
                    ExtendedValueTop = RowInfoHeight / 4;
                }
                else if (gridView == gridViewCommonRecomendations)
                {
                    rowIndex = 4;
                    ExtendedValueTop = RowInfoHeight / 4;
                }
            }

            // Math.Max keeps a negative measurement from producing a negative row height.
            gridHeight = Math.Max(0, gridHeight) + ExtendedValueTop;
            tableLayoutPanel.RowStyles[rowIndex].Height = gridHeight;

            gridView.BestFitColumns();
        }
        #endregion AdjustVerticalSize


        private void tableLayoutPanel_SizeChanged(object sender, EventArgs e)
        {
            // Below 1200 pixels, the widths are fixed at 92 and 430 and the remainder goes to
            // column 2. A width of 1000 gives 478. Both point labels are then shrunk to the
            // smaller of their fitted fonts, so they always match.
            if (tableLayoutPanel.Width < 1200)
            {
                int width1 = 92;
                tableLayoutPanel.ColumnStyles[0].Width = width1;

                int width2 = 430;
                tableLayoutPanel.ColumnStyles[1].Width = width2;

                int width3 = Math.Max(0, tableLayoutPanel.Width - width1 - width2);
                tableLayoutPanel.ColumnStyles[2].Width = width3;

                float width1Text;
                Font fontTop = GetFont(width2, labelTotalBallMyHealth, out width1Text);
                float width2Text;
                Font fontButtom = GetFont(width3, labelAccessedBallMyHealth, out width2Text);

                var minFont = GetFont(fontTop, fontButtom);


                labelTotalBallMyHealth.Font = minFont;
                labelAccessedBallMyHealth.Font = minFont;

                // Column 1 is then set to the sample text's width, measured with the label font as
                // it was before shrinking.
                tableLayoutPanel.ColumnStyles[1].Width = width1Text;
            }
            else
            {
                // At 1200 pixels or more, both labels return to the designer's 13.8-point size,
                // while the column widths keep their last values.
                labelTotalBallMyHealth.Font = new Font(labelTotalBallMyHealth.Font.FontFamily, 13.8f, labelTotalBallMyHealth.Font.Style);
                labelAccessedBallMyHealth.Font = new Font(labelAccessedBallMyHealth.Font.FontFamily, 13.8f, labelAccessedBallMyHealth.Font.Style);
            }
        }

        /// <summary>
        /// Returns the smaller font, font2 when the sizes are equal, whichever is not null when
        /// only one is, and null when both are null.
        /// </summary>
        private Font GetFont(Font font1, Font font2)
        {
            if (font1 == null && font2 == null)
                return null;

            if (font1 != null && font2 != null)
            {
                if (font1.Size < font2.Size)
                    return font1;
                else
                    return font2;
            }

            if (font1 != null)
                return font1;
            else
                return font2;

        }



        /// <summary>
        /// wText measures a fixed sample ending in 10000 with the label's current font. The loop
        /// then copies that font and steps down 0.5 point while the label's own text is wider than
        /// width. It stops at 1 point or below, so a 13.8-point start can reach 0.8.
        /// </summary>
        private Font GetFont(int width, LabelControl lab, out float wText)
        {
            string sampleText = string.Empty;
            if (lab == labelTotalBallMyHealth)
                sampleText = "Баллы \"Моё здоровье\": 10000";
            else if (lab == labelAccessedBallMyHealth)
                sampleText = "Доступно для списания баллов: 10000";

            var size = TextRenderer.MeasureText(sampleText, lab.Font);
                
            wText = size.Width;
                
            Font retutnFont = new Font(lab.Font.FontFamily, lab.Font.Size, lab.Font.Style);

            while (retutnFont.Size > 1f && width < TextRenderer.MeasureText(lab.Text, retutnFont).Width)
            {
                retutnFont = new Font(retutnFont.FontFamily, retutnFont.Size - 0.5f, retutnFont.Style);
            }

            return retutnFont;
        }
    }
}
