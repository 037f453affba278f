/*
 * Edits one goods record in a dialog. Item2Controls copies EditedItem into the controls,
 * Controls2Item copies the controls back, and ValidateControls checks the required fields before a
 * save. When the base save succeeds, OnSaveButtonClick also stores the scaling ratios and the
 * goods-group links, which are kept in separate tables. For a new record it first adds a default
 * 1:1 ratio. Two flags stop these extra writes from repeating after they succeed. The form also
 * listens to the shared SerialPortManager: scanned text is parsed and its GTIN is put into teGtin.
 * That subscription is made in the constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;


using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Actions.Goods;
using ralraRex.Dictionary.Client.DictionaryBaseForms.MasterForms;
using ralraRex.Dictionary.Client.OKDP;
using ralraRex.Dictionary.Client.StorePlace;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Presentations.BasePresentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Client.Controls.CustomAutoComplete;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.SerialPortStuff;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Goods
{
  public class GoodsFormDict : GoodsBaseForm
  {
    #region .Fields

    /// <summary>
    /// Иденитификатор группы по умолчанию
    /// Имеет смысл определен создавемых записей, т.е. 
    /// добавление товара в выбранную группу
    /// </summary>
    private Int64 fGroupIdForNewGoods;

    /// <summary>
    /// Создан ли коэффициент пересчета для нового товара
    /// </summary>
    private bool createdScalingRatio = false;

    /// <summary>
    /// Созданы ли группы товара
    /// </summary>
    private bool createdGoodsGroups = false;

    private IContainer components;

    /// <summary>
    /// Decides, from the loaded goods and the edit mode, whether the name is read-only, and which
    /// status image and tooltip to show.
    /// </summary>
    private GoodsAccessPolicy goodsAccessPolicy = new GoodsAccessPolicy();

    #endregion .Fields
    /// <summary>
    /// Инициализация
    /// </summary>
    public GoodsFormDict()
    {
      InitializeComponent();
      // Subscribes to the serial-port singleton. Dispose must remove this handler, or the
      // singleton keeps the form reachable and keeps calling it.
      InitializeSerialPort();
    }

    #region .Properties

    /// <summary>
    /// Сохранено ли
    /// </summary>
    public bool IsSaved { get; private set; }

    protected override bool HasChanges
    {
      // Reports changes every time, whatever was edited.
      get {return true;}
    }


    #endregion .Properties

    #region .Methods

    protected override bool CheckChangesAndSave()
    {
      // Skips any change check and calls the base save at once.
      return base.SaveCommand();
    }

    /// <summary>
    /// Обработчик события отправки формы
    /// </summary>
    protected override bool OnSaveButtonClick()
    {
      // The extra writes below run only after the base save succeeds. If it fails, IsSaved becomes
      // false and nothing else is written.
      if (base.OnSaveButtonClick())
      {

        string errs = null;

        // The default ratio is added only while ratios are not yet saved, so repeated clicks do
        // not append another 1:1 row.
        if (!this.createdScalingRatio)
        {
          switch (EditMode)
          {
            case EEditMode.eemAdd:
            case EEditMode.eemEditFromAbove:
              {
                CreateDefaultScalingRatio();
                break;
              }
          }

          SCALING_RATIO_BL bl_sr = ((SCALING_RATIO_BL) (ralraRex.Common.BLProvider.Instance.GetBL(typeof (SCALING_RATIO_BL))));

          // Each row is saved one at a time. A failed row adds its message to errs and the loop
          // goes on. A null entry ends the loop early.
          foreach (SCALING_RATIO sr_row in this.EditedItem.SCALINRATIOLIST)
          {
            if (sr_row == null)
              break;

            // артикул товара должен соответствовать редактируемой записи
            sr_row.ID_GOODS = EditedItem.ID_GOODS;

            try
            {
              // Save returns the row's id, which is stored back in the row.
              sr_row.ID_SCALING_RATIO = bl_sr.Save(sr_row);
            }
            catch (Exception e)
            {
              errs = errs + "\r\n\r\n" + e.Message;
            }
          }

          createdScalingRatio = (errs == null);

          if (errs != null)
          {
            Logger.Exception(new Exception("Возникли следующие ошибки при сохранении коэффициентов пересчёта: \r\n" + errs));
          }
        }

        // если была создана новая номенклатура и запрос на доб. группу
        if (!this.createdGoodsGroups)
        {
          var goods2groupBl = new GOODS_2_GROUP_BL();

          if (this.fGroupIdForNewGoods != 0)
          {
            // The group Save takes a list of DataRow, so a one-column table is built just to carry
            // this goods id.
            var dt = new DataTable();
            dt.Columns.Add("ID_GOODS", typeof (long));
            var newGoods = dt.NewRow();
            newGoods["ID_GOODS"] = this.EditedItem.ID_GOODS;
            try
            {
              goods2groupBl.Save(new List<DataRow> { newGoods }, fGroupIdForNewGoods, 0);
            }
            catch (Exception e)
            {
              errs = errs + Environment.NewLine + e.Message;
            }

            if (errs != null)
            {
              Logger.Exception(new Exception("Возникла ошибка при сохранении группы товара: \r\n" + errs));
            }
          }

          // писать в таблицу GOODS_2_GROUP выбранные группы
          if (EditMode == EEditMode.eemEditFromAbove)
          {
            try
            {
              goods2groupBl.Save(EditedItem.ID_GOODS, EditedItem.GOODS_GROUPS);
            }
            catch (Exception e)
            {
              errs = errs + Environment.NewLine + e.Message;
            }
          }
          createdGoodsGroups = (errs == null);

          if (errs != null)
          {
            Logger.Exception(new Exception("Возникла ошибка при сохранении группы товара: \r\n" + errs));
          }
        }

        // Ratio and group errors are only logged. The save still counts as done and returns true.
        IsSaved = true;
        return true;
      }
      IsSaved = false;
      return false;
    }

    /// <summary>
    /// A nonzero id hides the OK and Cancel buttons. An id of 0 leaves them as they are.
    /// </summary>
    public void SetItemID(Int64 itemID)
    {
      ItemID = itemID;
      if (itemID != 0)
      {
        VisibleButton(ralraRex.Controls.Windows.EDialogButtons.OK, false);
        VisibleButton(ralraRex.Controls.Windows.EDialogButtons.Cancel, false);
      }
    }

    public override void InitForm(IDocumentsForm documentForm, EEditMode pEditMode)
    {
      base.InitForm(documentForm, pEditMode);

      // System flags are locked while the fields are reset and unlocked again at the end.
      mIsCanChangeSysFlags = false;

      switch (EditMode)
      {
        // For both add modes, the code and dimension fields are cleared and the group id is reset.
        // The group id is then taken from the master grid's goods-group panel if one is found, so
        // the new goods joins the group being viewed.
        case EEditMode.eemAdd:
        case EEditMode.eemEditFromAbove:
          teСode.Text = string.Empty;
          textHeight.Text = string.Empty;
          textWidth.Text = string.Empty;
          textDepth.Text = string.Empty;
          textWeight.Text = string.Empty;
          fGroupIdForNewGoods = 0;

          if (documentForm is IDocumentsFormToMetaPluginAdapter)
          {
            IGridController masterGrid = (documentForm as IDocumentsFormToMetaPluginAdapter).MasterGrid;

            if (masterGrid != null)
            {
              GoodsGroupPanel gridPanelForGoodsGroups =
                Global.FindGoodsGroupPanel(masterGrid);

              if (gridPanelForGoodsGroups != null)
              {
                this.fGroupIdForNewGoods = gridPanelForGoodsGroups.CatalogId;
              }
            }
          }
          break;
      }

      mIsCanChangeSysFlags = true;
    }

    protected override bool ValidateControls(out string pMessage)
    {
      // Checks run in order and stop at the first failure. The failing control gets focus when it
      // can, and pMessage says which field is wrong.
      if (!base.ValidateControls(out pMessage))
        return false;
      if (string.IsNullOrEmpty(this.teName.Text))
      {
        if (teName.CanFocus)
          teName.Focus();
        pMessage = "Не заполнено наименование.";
        return false;
      }
      if (seProducer.Id == 0)
      {
        if (seProducer.CanFocus)
          seProducer.Focus();
        pMessage = "Не выбран производитель.";
        return false;
      }
      if (seTaxType.Id == 0)
      {
        if (seTaxType.CanFocus)
          seTaxType.Focus();
        pMessage = "Не выбрана ставка НДС.";
        return false;
      }

      // An empty TN VED code is allowed. Otherwise the length must be exactly 10 or 14: 12
      // characters fail, and 10 pass.
      if (teTnved.Text.Length != 10 && teTnved.Text.Length != 14 && teTnved.Text.Length != 0)
      {
        if (teTnved.CanFocus)
          teTnved.Focus();
        pMessage = "Не корректно заполнен код ТН ВЭД. Длина допустимого значения 10 или 14 символов";
        return false;
      }

      return true;
    }

    protected override void EnabledControls()
    {
      base.EnabledControls();

      teСode.ReadOnly = true;
      // The license picks which store-place control is shown. Both sit at the same place on the
      // form, so only one of them is ever visible.
      seStorePlace.Visible = LicenseChecker.TryModuleLicensed(LicensedModules.StorePlase);
      seStorePlaceNew.Visible = !LicenseChecker.TryModuleLicensed(LicensedModules.StorePlase);
    }

    protected override void Item2Controls()
    {
      base.Item2Controls();

      var objGoods = EditedItem;

      teСode.Text = objGoods.CODE;
      teName.Text = objGoods.NAME;
      neRegisterPrice.Value = objGoods.REGISTER_PRICE;
      neMaxPriceSal.Value = objGoods.MAX_PRICE_SAL;
      seProducer.Id = objGoods.ID_PRODUCER;
      seSubstance.Id = objGoods.ID_SUBSTANCE;
      seGoodsKind.Id = objGoods.ID_GOODS_KIND;

      seTaxType.Id = objGoods.ID_TAX_TYPE;

      // The license decides which control holds the store place. The licensed view loads it by
      // goods id; otherwise the GUID from the record goes into the new selector.
      if (LicenseChecker.TryModuleLicensed(LicensedModules.StorePlase))
      {
        seStorePlace.Init(objGoods.ID_GOODS, 0);
      }

      if (!LicenseChecker.TryModuleLicensed(LicensedModules.StorePlase))
      {
         seStorePlaceNew.Guid = objGoods.ID_STORE_PLACE;
      }

      seCureForm.Id = objGoods.ID_CURE_FORM;
      seGoodsClassifier.Guid = objGoods.ID_GOODS_CLASSIFIER;

      // в следующей строке возникает неявный поиск по дозировкам, чтобы этого избежать отключаем обработчик
      teDosage.Search -= teDosage_Search;
      teDosage.Text = objGoods.DOSAGE;

      teDosage.Search += teDosage_Search;
      
      nbFas.Value = EditedItem.N_FV;
      chkIsKiz.Checked = objGoods.IS_KIZ.GetBool();
      chkRequired.Checked = objGoods.REQUIRIED.GetBool();
      chkInDrug.Checked = objGoods.IN_DRUG.GetBool();
      // Called directly so textPKKN.Enabled matches the loaded flag, whether or not setting
      // Checked raised the event.
      chkInDrug_CheckedChanged(chkInDrug, EventArgs.Empty);
      chkImportant.Checked = objGoods.IMPORTANT.GetBool();

      checkImmunobiological.Checked = objGoods.IMMUNOBIOLOGICAL.GetBool();

      chkIsDietarySupplement.Checked = objGoods.IS_DIETARY_SUPPLEMENT.GetBool();

      textPKKN.Text = objGoods.DRUG_LIST_NUMBER.ToString();
      ucTradeName.Id = objGoods.ID_TRADE_NAME;

      mHasChanges = true;

      seOKDP.Id = objGoods.ID_OKDP;
      checkCalculateABCVolume.Checked = objGoods.CALCULATE_ABC_VOLUME;
      checkPlacementInSeries.Checked = objGoods.PLACEMENT_IN_SERIES;
      textPackQuantity.Value = objGoods.PACK_QUANTITY;
      textPackVolume.Value = objGoods.PACK_VOLUME;
      textPackWeight.Value = objGoods.PACK_WEIGHT;
      nbMinQty.Value = objGoods.QUANTITY_MIN;
      chkWeight.Value = objGoods.IS_WEIGHT;

      textBoxBoxPackingNumber.Text = objGoods.BOX_PACKING_NUMBER;
      chkIsPrescription.Value = objGoods.IS_PRESCRIPTION;

      textHeight.Text = objGoods.HEIGHT.ToString();
      textWidth.Text = objGoods.WIDTH.ToString();
      textDepth.Text = objGoods.DEPTH.ToString();
      textWeight.Text = objGoods.WEIGHT.ToString();
      teTnved.Text = objGoods.TNVED_CODE;
      chkAlcoholContent.Value = objGoods.IS_ALCOHOL_CONTENT;

      var pkuBl = new PKU_LIST_BL();
      // The list is loaded by its global GUID. If no PKU_LIST comes back, the numeric Id becomes
      // 0.
      var pkuList = (pkuBl.Load(objGoods.ID_PKU_LIST_GLOBAL) as PKU_LIST);
      sePKUList.Guid = objGoods.ID_PKU_LIST_GLOBAL;
      sePKUList.Id = pkuList==null ? 0 : pkuList.ID_PKU_LIST;

      // Must run after the record is loaded, because the read-only name, the image and the tooltip
      // below depend on it.
      goodsAccessPolicy.Init(objGoods, EditMode);

      teName.ReadOnly = goodsAccessPolicy.IsNameOfGoodsReadOnly;
      pictureBoxEditableStatus.Image = goodsAccessPolicy.EditStatusImage;
      toolTipMain.SetToolTip(pictureBoxEditableStatus, goodsAccessPolicy.ToolTip);

      teGtin.Text = objGoods.GTIN;
    }
      /// <summary>
    /// Получение объекта "текст" по подстроке
    /// </summary>
    private IEnumerable<string> teDosage_Search(object sender, string key)
    {
      // возвращаем найденные дозировки, которые начинается с string key
      return new GOODS_BL2().SuggestDosage(key);
    }

    protected override void Controls2Item()
    {
      base.Controls2Item();

      EditedItem.NAME = teName.Text;
      EditedItem.REGISTER_PRICE = neRegisterPrice.Value;
      EditedItem.MAX_PRICE_SAL = neMaxPriceSal.Value;
      EditedItem.ID_PRODUCER = seProducer.Id;
      EditedItem.ID_SUBSTANCE = seSubstance.Id;
      EditedItem.ID_GOODS_KIND = seGoodsKind.Id;
      EditedItem.ID_TAX_TYPE = seTaxType.Id;
      EditedItem.ID_CURE_FORM = seCureForm.Id;
      EditedItem.DOSAGE = teDosage.Text;
      // The decimal value is cast to int. The control allows no decimal places.
      EditedItem.N_FV = (int) nbFas.Value;
      EditedItem.REQUIRIED = chkRequired.Checked.GetShort();
      EditedItem.IN_DRUG = chkInDrug.Checked.GetShort();
      EditedItem.IMPORTANT = chkImportant.Checked.GetShort();
      EditedItem.IS_KIZ = chkIsKiz.Checked.GetBool();
      // Empty text is replaced with "0" before parsing, so a blank field saves as 0.
      EditedItem.DRUG_LIST_NUMBER = (textPKKN.Text == "" ? "0" : textPKKN.Text).GetInt();
      EditedItem.ID_TRADE_NAME = ucTradeName.Id;
      EditedItem.ID_OKDP = (int)seOKDP.Id;
      EditedItem.CALCULATE_ABC_VOLUME = checkCalculateABCVolume.Checked;
      EditedItem.PLACEMENT_IN_SERIES = checkPlacementInSeries.Checked;
      EditedItem.PACK_QUANTITY = (int)textPackQuantity.Value;
      EditedItem.PACK_VOLUME = textPackVolume.Value;
      EditedItem.PACK_WEIGHT = textPackWeight.Value;
      EditedItem.QUANTITY_MIN = nbMinQty.Value;
      EditedItem.IMMUNOBIOLOGICAL = checkImmunobiological.Checked;
      EditedItem.IS_WEIGHT = chkWeight.Value;
      // Spaces at both ends are trimmed before storing.
      EditedItem.BOX_PACKING_NUMBER = textBoxBoxPackingNumber.Text.Trim();
      EditedItem.IS_PRESCRIPTION = chkIsPrescription.Value;
      // With the licensed module, the store place is not kept on the record, so Guid.Empty is
      // saved. Otherwise the selected GUID is saved.
      EditedItem.ID_STORE_PLACE = LicenseChecker.TryModuleLicensed(LicensedModules.StorePlase) ?
            Guid.Empty:
            seStorePlaceNew.Guid;

      EditedItem.ID_PKU_LIST_GLOBAL = sePKUList.Guid;
      EditedItem.ID_GOODS_CLASSIFIER = seGoodsClassifier.Guid;
      EditedItem.IS_DIETARY_SUPPLEMENT = chkIsDietarySupplement.Checked;
      EditedItem.TNVED_CODE = teTnved.Text;

      EditedItem.IS_ALCOHOL_CONTENT = chkAlcoholContent.Value;
      EditedItem.GTIN = teGtin.Text;

    }

    private void InitializeSerialPort()
    {
      SerialPortManager.Instance.DataReceived += SerialPortListenerOnDataReceived;
    }

    private void SerialPortListenerOnDataReceived(object sender,
      SerialPortListenerDataReceivedEventArgs e)
    {
      // Data events can come on another thread. The call is sent to the UI thread with BeginInvoke
      // and handled there.
      if (InvokeRequired)
      {
        BeginInvoke((Action<object, SerialPortListenerDataReceivedEventArgs>)
          SerialPortListenerOnDataReceived, new[] { sender, e });
        return;
      }

      // Data that arrives while the form is hidden or being disposed is ignored.
      if (!Visible || IsDisposed || Disposing)
        return;

      KizProccessing(e.Text, e.Bytes);
    }

    private void KizProccessing(string text, byte[] bytes)
    {
      var gtin = GetGtin(text);
      // Scans without a GTIN leave the field as it is. Only a non-blank GTIN replaces teGtin. The
      // bytes argument is not used.
      if (string.IsNullOrWhiteSpace(gtin)) return;
      teGtin.Text = gtin;
    }

    /// <summary>
    /// Returns null for null or blank input, and for trimmed input of 3 characters or fewer (for
    /// example "abc"). Otherwise the text goes through KizCorrect and then KizItem, and the result
    /// is KizItem's GTIN.
    /// </summary>
    private string GetGtin(string s)
    {
      if (string.IsNullOrWhiteSpace(s)) return null;
      s = s.Trim();

      if (s.Length <= 3) return null;
      s = GTINUtilsEx.KizCorrect(s);

      var kiz = new KizItem(s);
      return kiz.GTIN;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Removes the handler attached in InitializeSerialPort before the components are disposed.
        SerialPortManager.Instance.DataReceived -= SerialPortListenerOnDataReceived;
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Создаёт запись коэффициента пересчёта по умолчанию для нового товара.
    /// </summary>
    protected virtual void CreateDefaultScalingRatio()
    {
      // The default ratio is 1/1. It uses the BOX unit, or a kilogram unit for weighed goods.
      var sr_loc = new SCALING_RATIO();
      sr_loc.DENOMINATOR = 1;
      sr_loc.NUMERATOR = 1;

      var bl_un = (UNIT_BL)(ralraRex.Common.BLProvider.Instance.GetBL(typeof(UNIT_BL)));
      var unit_i = bl_un.List(string.Format("MNEMOCODE = '{0}'", "BOX"));
      // The kilogram lookup runs only when IS_WEIGHT is set. Several conditions are joined with
      // OR, so the first row that matches any of them is used.
      var units_list = EditedItem.IS_WEIGHT ? bl_un.List("(OKEI_CODE=166 OR NAME = 'килограмм' OR SHORT_NAME='кг' OR MNEMOCODE='KG')") : null;

      // The kilogram rows replace the BOX rows only when at least one was found. Otherwise BOX
      // stays.
      if (units_list != null && units_list.Count > 0) unit_i = units_list;
      
      // If no unit is found, no ratio is added, and the save loop has nothing new to store.
      if (unit_i == null || unit_i.Count <= 0)
        return;

      var mc = unit_i[0] as UNIT;
      if (mc == null) return;
      
      sr_loc.ID_UNIT = mc.ID_UNIT;

      // заполняем единицу измерения по умолчанию
      if (EditedItem.ID_UNIT_DEFAULT == 0)
        EditedItem.ID_UNIT_DEFAULT = mc.ID_UNIT;

      EditedItem.SCALINRATIOLIST.Add(sr_loc);
    }

    private void chkInDrug_CheckedChanged(object sender, EventArgs e)
    {
      // The list number can be edited only while the PKU flag is checked.
      textPKKN.Enabled = chkInDrug.Checked;
    }
    #endregion .Methods

    #region  .Designer.cs

    private ralraRexNumericBox neRegisterPrice;
    private TextBox teName;
    private TextBox teСode;
    private MetaPluginDictionarySelectControl seSubstance;
    private MetaPluginDictionarySelectControl seGoodsKind;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit chkInDrug;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit chkImportant;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit chkRequired;
    private Label ralraRexLabel10;
    private Label ralraRexLabel9;
    private Label ralraRexLabel7;
    private Label ralraRexLabel6;
    private Label ralraRexLabel5;
    private Label ralraRexLabel2;
    private Label ralraRexLabel1;
    private ProducerSelect seProducer;
    private MetaPluginDictionarySelectControl seTaxType;
    private ucStorePlaceView seStorePlace;
    private Label label1;
    private ralraRexNumericBox textPKKN;
    private Label label5;
    private MetaPluginDictionarySelectControl ucTradeName;
    private MetaPluginDictionarySelectControl seCureForm;
    private Label label6;
    private CustomAutoCompleteTextBox teDosage;
    private Label label7;
    private ralraRexNumericBox nbFas;
    private Label label8;
    private MetaPluginDictionarySelectControl seGoodsClassifier;
    private Label label9;
    private Label label2;
    private OKDPSelectControl seOKDP;
    private ralraRexNumericBox neMaxPriceSal;
    private Label label3;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit checkCalculateABCVolume;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit checkPlacementInSeries;
    private ralraRexNumericBox textPackVolume;
    private Label label4;
    private ralraRexNumericBox textPackWeight;
    private Label label10;
    private ralraRexNumericBox textPackQuantity;
    private Label label11;
    private ralraRexNumericBox nbMinQty;
    private Label label12;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit checkImmunobiological;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit chkWeight;
    private ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect seStorePlaceNew;
    private Label label13;
    private TextBox textBoxBoxPackingNumber;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit chkIsPrescription;
    private Label labelPKU_List;
    private MetaPluginDictionarySelectControl sePKUList;
   private ralraRex.Controls.NewControls.ralraRexCheckEdit chkIsDietarySupplement;
    private Label labelHeight;
    private Label labelWidth;
    private Label labelDepth;
    private Label labelWeight;
    private ralraRexNumericBox textWidth;
    private ralraRexNumericBox textDepth;
    private ralraRexNumericBox textWeight;
    private ralraRexNumericBox textHeight;
    private Label label14;
    private TextBox teTnved;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit chkIsKiz;
    private PictureBox pictureBoxEditableStatus;
    private ralraRex.Controls.NewControls.ralraRexCheckEdit chkAlcoholContent;
    private TextBox teGtin;
    private Label label15;
    /// <summary>
    /// Builds and places all the controls. The dimension fields are disabled and read-only, and
    /// seStorePlace and seStorePlaceNew share one position; EnabledControls later shows just one of
    /// them.
    /// </summary>
    private void InitializeComponent()
    {
      this.neRegisterPrice = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.teName = new System.Windows.Forms.TextBox();
      this.teСode = new System.Windows.Forms.TextBox();
      this.seSubstance = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.seGoodsKind = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.textPKKN = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.chkInDrug = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.chkImportant = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.chkRequired = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.ralraRexLabel10 = new System.Windows.Forms.Label();
      this.ralraRexLabel9 = new System.Windows.Forms.Label();
      this.ralraRexLabel7 = new System.Windows.Forms.Label();
      this.ralraRexLabel6 = new System.Windows.Forms.Label();
      this.ralraRexLabel5 = new System.Windows.Forms.Label();
      this.ralraRexLabel2 = new System.Windows.Forms.Label();
      this.ralraRexLabel1 = new System.Windows.Forms.Label();
      this.seProducer = new ralraRex.Dictionary.Client.Goods.ProducerSelect();
      this.seTaxType = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.seStorePlace = new ralraRex.Dictionary.Client.StorePlace.ucStorePlaceView();
      this.label1 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.ucTradeName = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.seCureForm = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.label6 = new System.Windows.Forms.Label();
      this.teDosage = new ralraRex.MetaData.Client.Controls.CustomAutoComplete.CustomAutoCompleteTextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.nbFas = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.label8 = new System.Windows.Forms.Label();
      this.seGoodsClassifier = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.label9 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.seOKDP = new ralraRex.Dictionary.Client.OKDP.OKDPSelectControl();
      this.neMaxPriceSal = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.label3 = new System.Windows.Forms.Label();
      this.checkCalculateABCVolume = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.checkPlacementInSeries = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.textPackVolume = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.label4 = new System.Windows.Forms.Label();
      this.textPackWeight = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.label10 = new System.Windows.Forms.Label();
      this.textPackQuantity = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.label11 = new System.Windows.Forms.Label();
      this.nbMinQty = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.label12 = new System.Windows.Forms.Label();
      this.checkImmunobiological = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.chkWeight = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.seStorePlaceNew = new ralraRex.Dictionary.Client.StorePlace.New.StorePlaceSelect();
      this.label13 = new System.Windows.Forms.Label();
      this.textBoxBoxPackingNumber = new System.Windows.Forms.TextBox();
      this.chkIsPrescription = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.labelPKU_List = new System.Windows.Forms.Label();
      this.sePKUList = new ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl();
      this.chkIsDietarySupplement = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.labelHeight = new System.Windows.Forms.Label();
      this.labelWidth = new System.Windows.Forms.Label();
      this.labelDepth = new System.Windows.Forms.Label();
      this.labelWeight = new System.Windows.Forms.Label();
      this.textWidth = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.textDepth = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.textWeight = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.textHeight = new ralraRex.CommonEx.Controls.ralraRexNumericBox();
      this.label14 = new System.Windows.Forms.Label();
      this.teTnved = new System.Windows.Forms.TextBox();
      this.chkIsKiz = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.pictureBoxEditableStatus = new System.Windows.Forms.PictureBox();
      this.chkAlcoholContent = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.teGtin = new System.Windows.Forms.TextBox();
      this.label15 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEditableStatus)).BeginInit();
      this.SuspendLayout();
      // 
      // panelButtons
      // 
      this.panelButtons.Location = new System.Drawing.Point(0, 494);
      this.panelButtons.Margin = new System.Windows.Forms.Padding(4);
      this.panelButtons.Size = new System.Drawing.Size(610, 36);
      this.panelButtons.TabIndex = 44;
      // 
      // neRegisterPrice
      // 
      this.neRegisterPrice.DecimalPlaces = 2;
      this.neRegisterPrice.DecimalSeparator = '.';
      this.neRegisterPrice.Location = new System.Drawing.Point(320, 337);
      this.neRegisterPrice.MaxLength = 18;
      this.neRegisterPrice.Name = "neRegisterPrice";
      this.neRegisterPrice.Nullable = false;
      this.neRegisterPrice.Positive = true;
      this.neRegisterPrice.Size = new System.Drawing.Size(56, 20);
      this.neRegisterPrice.TabIndex = 22;
      this.neRegisterPrice.Text = "0.00";
      this.neRegisterPrice.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.neRegisterPrice, "Предельная цена произв-ля");
      this.neRegisterPrice.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.neRegisterPrice.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // teName
      // 
      this.teName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.teName.BackColor = System.Drawing.SystemColors.Window;
      this.teName.Location = new System.Drawing.Point(12, 29);
      this.teName.Name = "teName";
      this.teName.Size = new System.Drawing.Size(562, 20);
      this.teName.TabIndex = 1;
      this.toolTipMain.SetToolTip(this.teName, "Наименование номенклатуры (обязательно для заполнения)");
      // 
      // teСode
      // 
      this.teСode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.teСode.BackColor = System.Drawing.SystemColors.Window;
      this.teСode.Location = new System.Drawing.Point(490, 3);
      this.teСode.Name = "teСode";
      this.teСode.Size = new System.Drawing.Size(111, 20);
      this.teСode.TabIndex = 0;
      this.toolTipMain.SetToolTip(this.teСode, "Код товара");
      // 
      // seSubstance
      // 
      this.seSubstance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seSubstance.BackColor = System.Drawing.SystemColors.Window;
      this.seSubstance.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seSubstance.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seSubstance.FocusAfterSelectEntity = true;
      this.seSubstance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seSubstance.Location = new System.Drawing.Point(12, 107);
      this.seSubstance.Name = "seSubstance";
      this.seSubstance.PluginMnemocode = "SUBSTANCE";
      this.seSubstance.ReadOnly = true;
      this.seSubstance.SelectNextControlAfterSelectEntity = false;
      this.seSubstance.Size = new System.Drawing.Size(340, 20);
      this.seSubstance.TabIndex = 4;
      this.toolTipMain.SetToolTip(this.seSubstance, "Действующее вещество");
      this.seSubstance.UseEnterToOpenPlugin = true;
      this.seSubstance.UseSpaceToOpenPlugin = true;
      // 
      // seGoodsKind
      // 
      this.seGoodsKind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seGoodsKind.BackColor = System.Drawing.SystemColors.Window;
      this.seGoodsKind.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seGoodsKind.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seGoodsKind.FocusAfterSelectEntity = true;
      this.seGoodsKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seGoodsKind.Location = new System.Drawing.Point(12, 186);
      this.seGoodsKind.Name = "seGoodsKind";
      this.seGoodsKind.PluginMnemocode = "GOODS_KIND";
      this.seGoodsKind.ReadOnly = true;
      this.seGoodsKind.SelectNextControlAfterSelectEntity = false;
      this.seGoodsKind.Size = new System.Drawing.Size(340, 20);
      this.seGoodsKind.TabIndex = 9;
      this.toolTipMain.SetToolTip(this.seGoodsKind, "Вид номенклатуры");
      this.seGoodsKind.UseEnterToOpenPlugin = true;
      this.seGoodsKind.UseSpaceToOpenPlugin = true;
      // 
      // textPKKN
      // 
      this.textPKKN.BackColor = System.Drawing.SystemColors.Window;
      this.textPKKN.DecimalPlaces = 0;
      this.textPKKN.DecimalSeparator = '.';
      this.textPKKN.Location = new System.Drawing.Point(480, 337);
      this.textPKKN.MaxLength = 18;
      this.textPKKN.Name = "textPKKN";
      this.textPKKN.Nullable = false;
      this.textPKKN.Positive = true;
      this.textPKKN.Size = new System.Drawing.Size(54, 20);
      this.textPKKN.TabIndex = 27;
      this.textPKKN.Text = "0";
      this.textPKKN.ThousandSeparator = '\0';
      this.toolTipMain.SetToolTip(this.textPKKN, "Номер списка наркотических веществ и медикаментов");
      this.textPKKN.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textPKKN.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // chkInDrug
      // 
      this.chkInDrug.AutoSize = true;
      this.chkInDrug.DataMember = "IN_DRUG";
      this.chkInDrug.Location = new System.Drawing.Point(382, 340);
      this.chkInDrug.Name = "chkInDrug";
      this.chkInDrug.Size = new System.Drawing.Size(49, 17);
      this.chkInDrug.TabIndex = 26;
      this.chkInDrug.Text = "ПКУ";
      this.toolTipMain.SetToolTip(this.chkInDrug, "Признак принадлежности к перечню наркотических веществ и медикаментов");
      this.chkInDrug.Value = false;
      this.chkInDrug.ValueRequired = false;
      this.chkInDrug.CheckedChanged += new System.EventHandler(this.chkInDrug_CheckedChanged);
      // chkImportant
      // 
      this.chkImportant.AutoSize = true;
      this.chkImportant.DataMember = "IMPORTANT";
      this.chkImportant.Location = new System.Drawing.Point(12, 336);
      this.chkImportant.Name = "chkImportant";
      this.chkImportant.Size = new System.Drawing.Size(68, 17);
      this.chkImportant.TabIndex = 15;
      this.chkImportant.Text = "ЖНВЛП";
      this.toolTipMain.SetToolTip(this.chkImportant, "Признак жизненно важного лекарственного средства");
      this.chkImportant.Value = false;
      this.chkImportant.ValueRequired = false;
      // 
      // chkRequired
      // 
      this.chkRequired.AutoSize = true;
      this.chkRequired.DataMember = "REQUIRIED";
      this.chkRequired.Location = new System.Drawing.Point(12, 353);
      this.chkRequired.Name = "chkRequired";
      this.chkRequired.Size = new System.Drawing.Size(124, 17);
      this.chkRequired.TabIndex = 16;
      this.chkRequired.Text = "Обяз. ассортимент";
      this.toolTipMain.SetToolTip(this.chkRequired, "Признак обязательного ассортимента");
      this.chkRequired.Value = false;
      this.chkRequired.ValueRequired = false;
      // 
      // ralraRexLabel10
      // 
      this.ralraRexLabel10.AutoSize = true;
      this.ralraRexLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.ralraRexLabel10.Location = new System.Drawing.Point(164, 341);
      this.ralraRexLabel10.Name = "ralraRexLabel10";
      this.ralraRexLabel10.Size = new System.Drawing.Size(153, 13);
      this.ralraRexLabel10.TabIndex = 30;
      this.ralraRexLabel10.Text = "Предельная цена произв-ля:";
      this.ralraRexLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ralraRexLabel9
      // 
      this.ralraRexLabel9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ralraRexLabel9.AutoSize = true;
      this.ralraRexLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.ralraRexLabel9.Location = new System.Drawing.Point(454, 52);
      this.ralraRexLabel9.Name = "ralraRexLabel9";
      this.ralraRexLabel9.Size = new System.Drawing.Size(84, 13);
      this.ralraRexLabel9.TabIndex = 6;
      this.ralraRexLabel9.Text = "Ставка НДС:";
      this.ralraRexLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ralraRexLabel7
      // 
      this.ralraRexLabel7.AutoSize = true;
      this.ralraRexLabel7.Location = new System.Drawing.Point(9, 170);
      this.ralraRexLabel7.Name = "ralraRexLabel7";
      this.ralraRexLabel7.Size = new System.Drawing.Size(106, 13);
      this.ralraRexLabel7.TabIndex = 18;
      this.ralraRexLabel7.Text = "Вид номенклатуры:";
      this.ralraRexLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ralraRexLabel6
      // 
      this.ralraRexLabel6.AutoSize = true;
      this.ralraRexLabel6.Location = new System.Drawing.Point(9, 91);
      this.ralraRexLabel6.Name = "ralraRexLabel6";
      this.ralraRexLabel6.Size = new System.Drawing.Size(64, 13);
      this.ralraRexLabel6.TabIndex = 8;
      this.ralraRexLabel6.Text = "МНН (рус.):";
      this.ralraRexLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ralraRexLabel5
      // 
      this.ralraRexLabel5.AutoSize = true;
      this.ralraRexLabel5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.ralraRexLabel5.Location = new System.Drawing.Point(9, 52);
      this.ralraRexLabel5.Name = "ralraRexLabel5";
      this.ralraRexLabel5.Size = new System.Drawing.Size(103, 13);
      this.ralraRexLabel5.TabIndex = 4;
      this.ralraRexLabel5.Text = "Производитель:";
      this.ralraRexLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ralraRexLabel2
      // 
      this.ralraRexLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ralraRexLabel2.AutoSize = true;
      this.ralraRexLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.ralraRexLabel2.Location = new System.Drawing.Point(455, 6);
      this.ralraRexLabel2.Name = "ralraRexLabel2";
      this.ralraRexLabel2.Size = new System.Drawing.Size(29, 13);
      this.ralraRexLabel2.TabIndex = 0;
      this.ralraRexLabel2.Text = "Код:";
      this.ralraRexLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ralraRexLabel1
      // 
      this.ralraRexLabel1.AutoSize = true;
      this.ralraRexLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.ralraRexLabel1.Location = new System.Drawing.Point(9, 13);
      this.ralraRexLabel1.Name = "ralraRexLabel1";
      this.ralraRexLabel1.Size = new System.Drawing.Size(99, 13);
      this.ralraRexLabel1.TabIndex = 2;
      this.ralraRexLabel1.Text = "Наименование:";
      this.ralraRexLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // seProducer
      // 
      this.seProducer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seProducer.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seProducer.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seProducer.FocusAfterSelectEntity = true;
      this.seProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seProducer.Location = new System.Drawing.Point(12, 68);
      this.seProducer.Name = "seProducer";
      this.seProducer.PluginMnemocode = "PRODUCER";
      this.seProducer.SelectNextControlAfterSelectEntity = false;
      this.seProducer.Size = new System.Drawing.Size(426, 20);
      this.seProducer.TabIndex = 2;
      this.toolTipMain.SetToolTip(this.seProducer, "Производитель (обязательно для заполенения)");
      this.seProducer.UseEnterToOpenPlugin = true;
      this.seProducer.UseSpaceToOpenPlugin = true;
      // 
      // seTaxType
      // 
      this.seTaxType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.seTaxType.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seTaxType.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seTaxType.FocusAfterSelectEntity = true;
      this.seTaxType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seTaxType.Location = new System.Drawing.Point(457, 68);
      this.seTaxType.Name = "seTaxType";
      this.seTaxType.PluginMnemocode = "TAX_TYPE";
      this.seTaxType.SelectNextControlAfterSelectEntity = false;
      this.seTaxType.Size = new System.Drawing.Size(144, 20);
      this.seTaxType.TabIndex = 3;
      this.toolTipMain.SetToolTip(this.seTaxType, "Ставка НДС (обязательно для заполнения)");
      this.seTaxType.UseEnterToOpenPlugin = true;
      this.seTaxType.UseSpaceToOpenPlugin = true;
      // 
      // seStorePlace
      // 
      this.seStorePlace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seStorePlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seStorePlace.Location = new System.Drawing.Point(12, 227);
      this.seStorePlace.Name = "seStorePlace";
      this.seStorePlace.ReadOnly = true;
      this.seStorePlace.Size = new System.Drawing.Size(491, 20);
      this.seStorePlace.TabIndex = 23;
      this.seStorePlace.TabStop = false;
      this.toolTipMain.SetToolTip(this.seStorePlace, "Рекомендуемое место хранения");
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(9, 209);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(176, 13);
      this.label1.TabIndex = 22;
      this.label1.Text = "Рекомендуемое место хранения:";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(9, 129);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(172, 13);
      this.label5.TabIndex = 12;
      this.label5.Text = "Торговая марка/наименование:";
      // 
      // ucTradeName
      // 
      this.ucTradeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ucTradeName.ClearTextOnValidatingIfValueIsEmpty = true;
      this.ucTradeName.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.ucTradeName.FocusAfterSelectEntity = true;
      this.ucTradeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.ucTradeName.Location = new System.Drawing.Point(12, 147);
      this.ucTradeName.Name = "ucTradeName";
      this.ucTradeName.PluginMnemocode = "TRADE_NAME";
      this.ucTradeName.SelectNextControlAfterSelectEntity = false;
      this.ucTradeName.Size = new System.Drawing.Size(340, 20);
      this.ucTradeName.TabIndex = 6;
      this.toolTipMain.SetToolTip(this.ucTradeName, "Торговая марка/наименование");
      this.ucTradeName.UseEnterToOpenPlugin = true;
      this.ucTradeName.UseSpaceToOpenPlugin = true;
      // 
      // seCureForm
      // 
      this.seCureForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.seCureForm.BackColor = System.Drawing.SystemColors.Window;
      this.seCureForm.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seCureForm.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seCureForm.FocusAfterSelectEntity = true;
      this.seCureForm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seCureForm.Location = new System.Drawing.Point(357, 107);
      this.seCureForm.Name = "seCureForm";
      this.seCureForm.PluginMnemocode = "CURE_FORM";
      this.seCureForm.ReadOnly = true;
      this.seCureForm.SelectNextControlAfterSelectEntity = false;
      this.seCureForm.Size = new System.Drawing.Size(244, 20);
      this.seCureForm.TabIndex = 5;
      this.toolTipMain.SetToolTip(this.seCureForm, "Лекарственная форма");
      this.seCureForm.UseEnterToOpenPlugin = true;
      this.seCureForm.UseSpaceToOpenPlugin = true;
      // 
      // label6
      // 
      this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(354, 91);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(67, 13);
      this.label6.TabIndex = 10;
      this.label6.Text = "Лек форма:";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // teDosage
      // 
      this.teDosage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.teDosage.BackColor = System.Drawing.SystemColors.Window;
      this.teDosage.Location = new System.Drawing.Point(357, 147);
      this.teDosage.MaxLength = 20;
      this.teDosage.Name = "teDosage";
      this.teDosage.Size = new System.Drawing.Size(169, 20);
      this.teDosage.TabIndex = 7;
      this.toolTipMain.SetToolTip(this.teDosage, "Дозировка");
      // 
      // label7
      // 
      this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(354, 130);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(67, 13);
      this.label7.TabIndex = 14;
      this.label7.Text = "Дозировка:";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // nbFas
      // 
      this.nbFas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.nbFas.BackColor = System.Drawing.SystemColors.Window;
      this.nbFas.DecimalPlaces = 0;
      this.nbFas.DecimalSeparator = '.';
      this.nbFas.Location = new System.Drawing.Point(532, 147);
      this.nbFas.MaxLength = 7;
      this.nbFas.Name = "nbFas";
      this.nbFas.Nullable = false;
      this.nbFas.Positive = true;
      this.nbFas.Size = new System.Drawing.Size(69, 20);
      this.nbFas.TabIndex = 8;
      this.nbFas.Text = "0";
      this.nbFas.ThousandSeparator = '\0';
      this.toolTipMain.SetToolTip(this.nbFas, "Фасовка");
      this.nbFas.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.nbFas.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // label8
      // 
      this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label8.AutoSize = true;
      this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label8.Location = new System.Drawing.Point(529, 129);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(57, 13);
      this.label8.TabIndex = 16;
      this.label8.Text = "Фасовка:";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // seGoodsClassifier
      // 
      this.seGoodsClassifier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.seGoodsClassifier.BackColor = System.Drawing.SystemColors.Window;
      this.seGoodsClassifier.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seGoodsClassifier.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seGoodsClassifier.Enabled = false;
      this.seGoodsClassifier.FocusAfterSelectEntity = true;
      this.seGoodsClassifier.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seGoodsClassifier.Location = new System.Drawing.Point(357, 186);
      this.seGoodsClassifier.Name = "seGoodsClassifier";
      this.seGoodsClassifier.PluginMnemocode = "GOODS_CLASSIFIER";
      this.seGoodsClassifier.ReadOnly = true;
      this.seGoodsClassifier.SelectNextControlAfterSelectEntity = false;
      this.seGoodsClassifier.Size = new System.Drawing.Size(244, 20);
      this.seGoodsClassifier.TabIndex = 10;
      this.toolTipMain.SetToolTip(this.seGoodsClassifier, "Группа аналогов");
      this.seGoodsClassifier.UseEnterToOpenPlugin = true;
      this.seGoodsClassifier.UseSpaceToOpenPlugin = true;
      // 
      // label9
      // 
      this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label9.AutoSize = true;
      this.label9.Location = new System.Drawing.Point(354, 170);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(95, 13);
      this.label9.TabIndex = 20;
      this.label9.Text = "Группа аналогов:";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(9, 251);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(64, 13);
      this.label2.TabIndex = 26;
      this.label2.Text = "Код ОКДП:";
      // 
      // seOKDP
      // 
      this.seOKDP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seOKDP.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seOKDP.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seOKDP.FocusAfterSelectEntity = true;
      this.seOKDP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seOKDP.Location = new System.Drawing.Point(12, 269);
      this.seOKDP.Name = "seOKDP";
      this.seOKDP.PluginMnemocode = "OKDP";
      this.seOKDP.SelectNextControlAfterSelectEntity = false;
      this.seOKDP.Size = new System.Drawing.Size(340, 20);
      this.seOKDP.TabIndex = 13;
      this.toolTipMain.SetToolTip(this.seOKDP, "Код общероссийского классификатора видов экономической деятельности, продукции и " +
        "услуг.");
      this.seOKDP.UseEnterToOpenPlugin = true;
      this.seOKDP.UseSpaceToOpenPlugin = true;
      // 
      // neMaxPriceSal
      // 
      this.neMaxPriceSal.DecimalPlaces = 2;
      this.neMaxPriceSal.DecimalSeparator = '.';
      this.neMaxPriceSal.Location = new System.Drawing.Point(320, 363);
      this.neMaxPriceSal.MaxLength = 18;
      this.neMaxPriceSal.Name = "neMaxPriceSal";
      this.neMaxPriceSal.Nullable = false;
      this.neMaxPriceSal.Positive = true;
      this.neMaxPriceSal.Size = new System.Drawing.Size(56, 20);
      this.neMaxPriceSal.TabIndex = 23;
      this.neMaxPriceSal.Text = "0.00";
      this.neMaxPriceSal.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.neMaxPriceSal, "Предельная розничная цена.");
      this.neMaxPriceSal.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.neMaxPriceSal.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label3.Location = new System.Drawing.Point(164, 367);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(155, 13);
      this.label3.TabIndex = 35;
      this.label3.Text = "Предельная розничная цена:";
      this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // checkCalculateABCVolume
      // 
      this.checkCalculateABCVolume.AutoSize = true;
      this.checkCalculateABCVolume.DataMember = "CALCULATE_ABC_VOLUME";
      this.checkCalculateABCVolume.Location = new System.Drawing.Point(12, 370);
      this.checkCalculateABCVolume.Margin = new System.Windows.Forms.Padding(0);
      this.checkCalculateABCVolume.Name = "checkCalculateABCVolume";
      this.checkCalculateABCVolume.Size = new System.Drawing.Size(127, 17);
      this.checkCalculateABCVolume.TabIndex = 17;
      this.checkCalculateABCVolume.Text = "Расчет АВС-объема";
      this.toolTipMain.SetToolTip(this.checkCalculateABCVolume, "Расчет АВС-объема позиции");
      this.checkCalculateABCVolume.Value = false;
      this.checkCalculateABCVolume.ValueRequired = false;
      // 
      // checkPlacementInSeries
      // 
      this.checkPlacementInSeries.AutoSize = true;
      this.checkPlacementInSeries.DataMember = "PLACEMENT_IN_SERIES";
      this.checkPlacementInSeries.Location = new System.Drawing.Point(12, 387);
      this.checkPlacementInSeries.Name = "checkPlacementInSeries";
      this.checkPlacementInSeries.Size = new System.Drawing.Size(148, 17);
      this.checkPlacementInSeries.TabIndex = 18;
      this.checkPlacementInSeries.Text = "Размещение по сериям";
      this.toolTipMain.SetToolTip(this.checkPlacementInSeries, "Посерийное размещение");
      this.checkPlacementInSeries.Value = false;
      this.checkPlacementInSeries.ValueRequired = false;
      // 
      // textPackVolume
      // 
      this.textPackVolume.DecimalPlaces = 2;
      this.textPackVolume.DecimalSeparator = '.';
      this.textPackVolume.Location = new System.Drawing.Point(320, 389);
      this.textPackVolume.MaxLength = 18;
      this.textPackVolume.Name = "textPackVolume";
      this.textPackVolume.Nullable = false;
      this.textPackVolume.Positive = true;
      this.textPackVolume.Size = new System.Drawing.Size(56, 20);
      this.textPackVolume.TabIndex = 24;
      this.textPackVolume.Text = "0.00";
      this.textPackVolume.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.textPackVolume, "Объем упаковки в литрах");
      this.textPackVolume.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textPackVolume.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label4.Location = new System.Drawing.Point(164, 393);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(141, 13);
      this.label4.TabIndex = 40;
      this.label4.Text = "Объем упаковки в литрах:";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // textPackWeight
      // 
      this.textPackWeight.DecimalPlaces = 2;
      this.textPackWeight.DecimalSeparator = '.';
      this.textPackWeight.Location = new System.Drawing.Point(480, 389);
      this.textPackWeight.MaxLength = 18;
      this.textPackWeight.Name = "textPackWeight";
      this.textPackWeight.Nullable = false;
      this.textPackWeight.Positive = true;
      this.textPackWeight.Size = new System.Drawing.Size(54, 20);
      this.textPackWeight.TabIndex = 29;
      this.textPackWeight.Text = "0.00";
      this.textPackWeight.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.textPackWeight, "Масса уп., кг.");
      this.textPackWeight.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textPackWeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label10.Location = new System.Drawing.Point(382, 393);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(80, 13);
      this.label10.TabIndex = 42;
      this.label10.Text = "Масса уп., кг.:";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // textPackQuantity
      // 
      this.textPackQuantity.BackColor = System.Drawing.SystemColors.Window;
      this.textPackQuantity.DecimalPlaces = 0;
      this.textPackQuantity.DecimalSeparator = '.';
      this.textPackQuantity.Location = new System.Drawing.Point(480, 363);
      this.textPackQuantity.MaxLength = 18;
      this.textPackQuantity.Name = "textPackQuantity";
      this.textPackQuantity.Nullable = false;
      this.textPackQuantity.Positive = true;
      this.textPackQuantity.Size = new System.Drawing.Size(54, 20);
      this.textPackQuantity.TabIndex = 28;
      this.textPackQuantity.Text = "0";
      this.textPackQuantity.ThousandSeparator = '\0';
      this.toolTipMain.SetToolTip(this.textPackQuantity, "К-во уп. в коробе");
      this.textPackQuantity.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textPackQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label11.Location = new System.Drawing.Point(382, 367);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(97, 13);
      this.label11.TabIndex = 37;
      this.label11.Text = "К-во уп. в коробе:";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // nbMinQty
      // 
      this.nbMinQty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.nbMinQty.DecimalPlaces = 0;
      this.nbMinQty.DecimalSeparator = '.';
      this.nbMinQty.Location = new System.Drawing.Point(508, 227);
      this.nbMinQty.MaxLength = 4;
      this.nbMinQty.Name = "nbMinQty";
      this.nbMinQty.Nullable = false;
      this.nbMinQty.Positive = true;
      this.nbMinQty.Size = new System.Drawing.Size(93, 20);
      this.nbMinQty.TabIndex = 12;
      this.nbMinQty.Text = "0";
      this.nbMinQty.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.nbMinQty, "Страховой запас");
      this.nbMinQty.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.nbMinQty.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
      // 
      // label12
      // 
      this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label12.AutoSize = true;
      this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label12.Location = new System.Drawing.Point(505, 211);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(96, 13);
      this.label12.TabIndex = 24;
      this.label12.Text = "Страховой запас:";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // checkImmunobiological
      // 
      this.checkImmunobiological.AutoSize = true;
      this.checkImmunobiological.DataMember = "IMMUNOBIOLOGICAL";
      this.checkImmunobiological.Location = new System.Drawing.Point(12, 404);
      this.checkImmunobiological.Name = "checkImmunobiological";
      this.checkImmunobiological.Size = new System.Drawing.Size(58, 17);
      this.checkImmunobiological.TabIndex = 19;
      this.checkImmunobiological.Text = "МИБП";
      this.toolTipMain.SetToolTip(this.checkImmunobiological, "медицинские иммунобиологические препараты");
      this.checkImmunobiological.Value = false;
      this.checkImmunobiological.ValueRequired = false;
      // 
      // chkWeight
      // 
      this.chkWeight.AutoSize = true;
      this.chkWeight.DataMember = "IS_WEIGHT";
      this.chkWeight.Location = new System.Drawing.Point(12, 421);
      this.chkWeight.Name = "chkWeight";
      this.chkWeight.Size = new System.Drawing.Size(101, 17);
      this.chkWeight.TabIndex = 20;
      this.chkWeight.Text = "Весовой товар";
      this.toolTipMain.SetToolTip(this.chkWeight, "Весовой товар");
      this.chkWeight.Value = false;
      this.chkWeight.ValueRequired = false;
      // 
      // seStorePlaceNew
      // 
      this.seStorePlaceNew.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seStorePlaceNew.ClearTextOnValidatingIfValueIsEmpty = true;
      this.seStorePlaceNew.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.seStorePlaceNew.FocusAfterSelectEntity = true;
      this.seStorePlaceNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.seStorePlaceNew.Location = new System.Drawing.Point(12, 227);
      this.seStorePlaceNew.Name = "seStorePlaceNew";
      this.seStorePlaceNew.PluginMnemocode = "STORE_PLACE_NEW";
      this.seStorePlaceNew.SelectNextControlAfterSelectEntity = false;
      this.seStorePlaceNew.Size = new System.Drawing.Size(491, 20);
      this.seStorePlaceNew.TabIndex = 11;
      this.seStorePlaceNew.UseEnterToOpenPlugin = true;
      this.seStorePlaceNew.UseSpaceToOpenPlugin = true;
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.Location = new System.Drawing.Point(164, 416);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(148, 13);
      this.label13.TabIndex = 47;
      this.label13.Text = "Кол-во упаковок в коробке:";
      this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.toolTipMain.SetToolTip(this.label13, "Данная информация носит справочный характер и может использоваться для корректиро" +
        "вки заказа с учетом вместимости в стандартную коробку.");
      // 
      // textBoxBoxPackingNumber
      // 
      this.textBoxBoxPackingNumber.Location = new System.Drawing.Point(320, 415);
      this.textBoxBoxPackingNumber.MaxLength = 32;
      this.textBoxBoxPackingNumber.Name = "textBoxBoxPackingNumber";
      this.textBoxBoxPackingNumber.Size = new System.Drawing.Size(56, 20);
      this.textBoxBoxPackingNumber.TabIndex = 25;
      // 
      // chkIsPrescription
      // 
      this.chkIsPrescription.AutoSize = true;
      this.chkIsPrescription.DataMember = "IS_PRESCRIPTION";
      this.chkIsPrescription.Location = new System.Drawing.Point(12, 438);
      this.chkIsPrescription.Name = "chkIsPrescription";
      this.chkIsPrescription.Size = new System.Drawing.Size(93, 17);
      this.chkIsPrescription.TabIndex = 21;
      this.chkIsPrescription.Text = "Рецептурный";
      this.toolTipMain.SetToolTip(this.chkIsPrescription, "Рецептурный");
      this.chkIsPrescription.Value = false;
      this.chkIsPrescription.ValueRequired = false;
      // 
      // labelPKU_List
      // 
      this.labelPKU_List.AutoSize = true;
      this.labelPKU_List.Location = new System.Drawing.Point(9, 292);
      this.labelPKU_List.Name = "labelPKU_List";
      this.labelPKU_List.Size = new System.Drawing.Size(73, 13);
      this.labelPKU_List.TabIndex = 50;
      this.labelPKU_List.Text = "Список ПКУ:";
      // 
      // sePKUList
      // 
      this.sePKUList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.sePKUList.BackColor = System.Drawing.SystemColors.Window;
      this.sePKUList.ClearTextOnValidatingIfValueIsEmpty = true;
      this.sePKUList.ELikeTextOption = ralraRex.MetaData.Core.ELikeTextOption.FromBegin;
      this.sePKUList.FocusAfterSelectEntity = true;
      this.sePKUList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
      this.sePKUList.Location = new System.Drawing.Point(12, 310);
      this.sePKUList.Name = "sePKUList";
      this.sePKUList.PluginMnemocode = "PKU_LIST";
      this.sePKUList.ReadOnly = true;
      this.sePKUList.SelectNextControlAfterSelectEntity = false;
      this.sePKUList.Size = new System.Drawing.Size(589, 20);
      this.sePKUList.TabIndex = 14;
      this.toolTipMain.SetToolTip(this.sePKUList, "Список ПКУ");
      this.sePKUList.UseEnterToOpenPlugin = true;
      this.sePKUList.UseSpaceToOpenPlugin = true;
      // 
      // chkIsDietarySupplement
      // 
      this.chkIsDietarySupplement.AutoSize = true;
      this.chkIsDietarySupplement.DataMember = "IS_PRESCRIPTION";
      this.chkIsDietarySupplement.Location = new System.Drawing.Point(12, 455);
      this.chkIsDietarySupplement.Name = "chkIsDietarySupplement";
      this.chkIsDietarySupplement.Size = new System.Drawing.Size(49, 17);
      this.chkIsDietarySupplement.TabIndex = 53;
      this.chkIsDietarySupplement.Text = "БАД";
      this.toolTipMain.SetToolTip(this.chkIsDietarySupplement, "БАД");
      this.chkIsDietarySupplement.Value = false;
      this.chkIsDietarySupplement.ValueRequired = false;
      // 
      // labelHeight
      // 
      this.labelHeight.AutoSize = true;
      this.labelHeight.Location = new System.Drawing.Point(164, 444);
      this.labelHeight.Name = "labelHeight";
      this.labelHeight.Size = new System.Drawing.Size(71, 13);
      this.labelHeight.TabIndex = 54;
      this.labelHeight.Text = "Высота (см):";
      this.labelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelWidth
      // 
      this.labelWidth.AutoSize = true;
      this.labelWidth.Location = new System.Drawing.Point(382, 444);
      this.labelWidth.Name = "labelWidth";
      this.labelWidth.Size = new System.Drawing.Size(72, 13);
      this.labelWidth.TabIndex = 55;
      this.labelWidth.Text = "Ширина (см):";
      this.labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelDepth
      // 
      this.labelDepth.AutoSize = true;
      this.labelDepth.Location = new System.Drawing.Point(164, 469);
      this.labelDepth.Name = "labelDepth";
      this.labelDepth.Size = new System.Drawing.Size(74, 13);
      this.labelDepth.TabIndex = 56;
      this.labelDepth.Text = "Глубина (см):";
      this.labelDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // labelWeight
      // 
      this.labelWeight.AutoSize = true;
      this.labelWeight.Location = new System.Drawing.Point(382, 470);
      this.labelWeight.Name = "labelWeight";
      this.labelWeight.Size = new System.Drawing.Size(43, 13);
      this.labelWeight.TabIndex = 57;
      this.labelWeight.Text = "Вес (г):";
      this.labelWeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // textWidth
      // 
      this.textWidth.DecimalPlaces = 2;
      this.textWidth.DecimalSeparator = '.';
      this.textWidth.Enabled = false;
      this.textWidth.Location = new System.Drawing.Point(480, 441);
      this.textWidth.MaxLength = 18;
      this.textWidth.Name = "textWidth";
      this.textWidth.Nullable = false;
      this.textWidth.Positive = true;
      this.textWidth.ReadOnly = true;
      this.textWidth.Size = new System.Drawing.Size(54, 20);
      this.textWidth.TabIndex = 58;
      this.textWidth.Text = "0.00";
      this.textWidth.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.textWidth, "Ширина (см)");
      this.textWidth.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textWidth.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // textDepth
      // 
      this.textDepth.DecimalPlaces = 2;
      this.textDepth.DecimalSeparator = '.';
      this.textDepth.Enabled = false;
      this.textDepth.Location = new System.Drawing.Point(320, 466);
      this.textDepth.MaxLength = 18;
      this.textDepth.Name = "textDepth";
      this.textDepth.Nullable = false;
      this.textDepth.Positive = true;
      this.textDepth.ReadOnly = true;
      this.textDepth.Size = new System.Drawing.Size(56, 20);
      this.textDepth.TabIndex = 59;
      this.textDepth.Text = "0.00";
      this.textDepth.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.textDepth, "Глубина (см)");
      this.textDepth.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textDepth.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // textWeight
      // 
      this.textWeight.DecimalPlaces = 2;
      this.textWeight.DecimalSeparator = '.';
      this.textWeight.Enabled = false;
      this.textWeight.Location = new System.Drawing.Point(480, 467);
      this.textWeight.MaxLength = 18;
      this.textWeight.Name = "textWeight";
      this.textWeight.Nullable = false;
      this.textWeight.Positive = true;
      this.textWeight.ReadOnly = true;
      this.textWeight.Size = new System.Drawing.Size(54, 20);
      this.textWeight.TabIndex = 60;
      this.textWeight.Text = "0.00";
      this.textWeight.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.textWeight, "Вес (г)");
      this.textWeight.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textWeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // textHeight
      // 
      this.textHeight.DecimalPlaces = 2;
      this.textHeight.DecimalSeparator = '.';
      this.textHeight.Enabled = false;
      this.textHeight.Location = new System.Drawing.Point(320, 441);
      this.textHeight.MaxLength = 18;
      this.textHeight.Name = "textHeight";
      this.textHeight.Nullable = false;
      this.textHeight.Positive = true;
      this.textHeight.ReadOnly = true;
      this.textHeight.Size = new System.Drawing.Size(56, 20);
      this.textHeight.TabIndex = 61;
      this.textHeight.Text = "0.00";
      this.textHeight.ThousandSeparator = ' ';
      this.toolTipMain.SetToolTip(this.textHeight, "Высота (см)");
      this.textHeight.TypingMode = ralraRex.CommonEx.Controls.TypingMode.Decimals;
      this.textHeight.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
      // 
      // label14
      // 
      this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label14.AutoSize = true;
      this.label14.Location = new System.Drawing.Point(354, 251);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(51, 13);
      this.label14.TabIndex = 63;
      this.label14.Text = "ТН ВЭД:";
      this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // teTnved
      // 
      this.teTnved.AccessibleName = "";
      this.teTnved.Location = new System.Drawing.Point(357, 269);
      this.teTnved.Name = "teTnved";
      this.teTnved.Size = new System.Drawing.Size(244, 20);
      this.teTnved.TabIndex = 64;
      // 
      // chkIsKiz
      // 
      this.chkIsKiz.AutoSize = true;
      this.chkIsKiz.DataMember = "IS_KIZ";
      this.chkIsKiz.Location = new System.Drawing.Point(382, 418);
      this.chkIsKiz.Name = "chkIsKiz";
      this.chkIsKiz.Size = new System.Drawing.Size(76, 17);
      this.chkIsKiz.TabIndex = 51;
      this.chkIsKiz.Text = "Ввод КИЗ";
      this.toolTipMain.SetToolTip(this.chkIsKiz, "Ввод КИЗ");
      this.chkIsKiz.Value = false;
      this.chkIsKiz.ValueRequired = false;
      // 
      // pictureBoxEditableStatus
      // 
      this.pictureBoxEditableStatus.Location = new System.Drawing.Point(577, 30);
      this.pictureBoxEditableStatus.Name = "pictureBoxEditableStatus";
      this.pictureBoxEditableStatus.Size = new System.Drawing.Size(23, 19);
      this.pictureBoxEditableStatus.TabIndex = 65;
      this.pictureBoxEditableStatus.TabStop = false;
      this.toolTipMain.SetToolTip(this.pictureBoxEditableStatus, "тест...");
      // 
      // chkAlcoholContent
      // 
      this.chkAlcoholContent.AutoSize = true;
      this.chkAlcoholContent.DataMember = "IS_ALCOHOL_CONTENT";
      this.chkAlcoholContent.Location = new System.Drawing.Point(12, 472);
      this.chkAlcoholContent.Name = "chkAlcoholContent";
      this.chkAlcoholContent.Size = new System.Drawing.Size(124, 17);
      this.chkAlcoholContent.TabIndex = 66;
      this.chkAlcoholContent.Text = "Спиртосодержание";
      this.toolTipMain.SetToolTip(this.chkAlcoholContent, "Спиртосодержание");
      this.chkAlcoholContent.Value = false;
      this.chkAlcoholContent.ValueRequired = false;
      // 
      // teGtin
      // 
      this.teGtin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.teGtin.BackColor = System.Drawing.SystemColors.Window;
      this.teGtin.Location = new System.Drawing.Point(327, 3);
      this.teGtin.Name = "teGtin";
      this.teGtin.Size = new System.Drawing.Size(111, 20);
      this.teGtin.TabIndex = 67;
      this.toolTipMain.SetToolTip(this.teGtin, "Код товара");
      // 
      // label15
      // 
      this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label15.AutoSize = true;
      this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.label15.Location = new System.Drawing.Point(292, 6);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(33, 13);
      this.label15.TabIndex = 68;
      this.label15.Text = "GTIN";
      this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // GoodsFormDict
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(610, 530);
      this.Controls.Add(this.teGtin);
      this.Controls.Add(this.label15);
      this.Controls.Add(this.chkAlcoholContent);
      this.Controls.Add(this.pictureBoxEditableStatus);
      this.Controls.Add(this.chkIsKiz);
      this.Controls.Add(this.teTnved);
      this.Controls.Add(this.label14);
      this.Controls.Add(this.textHeight);
      this.Controls.Add(this.textWeight);
      this.Controls.Add(this.textDepth);
      this.Controls.Add(this.textWidth);
      this.Controls.Add(this.labelWeight);
      this.Controls.Add(this.labelDepth);
      this.Controls.Add(this.labelWidth);
      this.Controls.Add(this.labelHeight);
      this.Controls.Add(this.chkIsDietarySupplement);
      this.Controls.Add(this.sePKUList);
      this.Controls.Add(this.chkIsPrescription);
      this.Controls.Add(this.textBoxBoxPackingNumber);
      this.Controls.Add(this.seStorePlaceNew);
      this.Controls.Add(this.chkWeight);
      this.Controls.Add(this.checkImmunobiological);
      this.Controls.Add(this.nbMinQty);
      this.Controls.Add(this.textPackQuantity);
      this.Controls.Add(this.textPackWeight);
      this.Controls.Add(this.textPackVolume);
      this.Controls.Add(this.checkPlacementInSeries);
      this.Controls.Add(this.checkCalculateABCVolume);
      this.Controls.Add(this.neMaxPriceSal);
      this.Controls.Add(this.seOKDP);
      this.Controls.Add(this.seGoodsClassifier);
      this.Controls.Add(this.nbFas);
      this.Controls.Add(this.teDosage);
      this.Controls.Add(this.seCureForm);
      this.Controls.Add(this.textPKKN);
      this.Controls.Add(this.ucTradeName);
      this.Controls.Add(this.chkInDrug);
      this.Controls.Add(this.neRegisterPrice);
      this.Controls.Add(this.chkImportant);
      this.Controls.Add(this.chkRequired);
      this.Controls.Add(this.seStorePlace);
      this.Controls.Add(this.seTaxType);
      this.Controls.Add(this.seProducer);
      this.Controls.Add(this.teName);
      this.Controls.Add(this.teСode);
      this.Controls.Add(this.seSubstance);
      this.Controls.Add(this.seGoodsKind);
      this.Controls.Add(this.labelPKU_List);
      this.Controls.Add(this.label13);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.label10);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.ralraRexLabel10);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.ralraRexLabel9);
      this.Controls.Add(this.ralraRexLabel7);
      this.Controls.Add(this.ralraRexLabel6);
      this.Controls.Add(this.ralraRexLabel5);
      this.Controls.Add(this.ralraRexLabel2);
      this.Controls.Add(this.ralraRexLabel1);
      this.Controls.Add(this.label12);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MinimumSize = new System.Drawing.Size(548, 353);
      this.Name = "GoodsFormDict";
      this.Controls.SetChildIndex(this.label12, 0);
      this.Controls.SetChildIndex(this.ralraRexLabel1, 0);
      this.Controls.SetChildIndex(this.ralraRexLabel2, 0);
      this.Controls.SetChildIndex(this.ralraRexLabel5, 0);
      this.Controls.SetChildIndex(this.ralraRexLabel6, 0);
      this.Controls.SetChildIndex(this.ralraRexLabel7, 0);
      this.Controls.SetChildIndex(this.ralraRexLabel9, 0);
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.ralraRexLabel10, 0);
      this.Controls.SetChildIndex(this.label5, 0);
      this.Controls.SetChildIndex(this.label6, 0);
      this.Controls.SetChildIndex(this.label7, 0);
      this.Controls.SetChildIndex(this.label8, 0);
      this.Controls.SetChildIndex(this.label9, 0);
      this.Controls.SetChildIndex(this.label2, 0);
      this.Controls.SetChildIndex(this.label3, 0);
      this.Controls.SetChildIndex(this.label4, 0);
      this.Controls.SetChildIndex(this.label10, 0);
      this.Controls.SetChildIndex(this.label11, 0);
      this.Controls.SetChildIndex(this.label13, 0);
      this.Controls.SetChildIndex(this.labelPKU_List, 0);
      this.Controls.SetChildIndex(this.seGoodsKind, 0);
      this.Controls.SetChildIndex(this.seSubstance, 0);
      this.Controls.SetChildIndex(this.teСode, 0);
      this.Controls.SetChildIndex(this.teName, 0);
      this.Controls.SetChildIndex(this.seProducer, 0);
      this.Controls.SetChildIndex(this.seTaxType, 0);
      this.Controls.SetChildIndex(this.seStorePlace, 0);
      this.Controls.SetChildIndex(this.chkRequired, 0);
      this.Controls.SetChildIndex(this.chkImportant, 0);
      this.Controls.SetChildIndex(this.neRegisterPrice, 0);
      this.Controls.SetChildIndex(this.chkInDrug, 0);
      this.Controls.SetChildIndex(this.ucTradeName, 0);
      this.Controls.SetChildIndex(this.textPKKN, 0);
      this.Controls.SetChildIndex(this.seCureForm, 0);
      this.Controls.SetChildIndex(this.teDosage, 0);
      this.Controls.SetChildIndex(this.nbFas, 0);
      this.Controls.SetChildIndex(this.seGoodsClassifier, 0);
      this.Controls.SetChildIndex(this.seOKDP, 0);
      this.Controls.SetChildIndex(this.neMaxPriceSal, 0);
      this.Controls.SetChildIndex(this.checkCalculateABCVolume, 0);
      this.Controls.SetChildIndex(this.checkPlacementInSeries, 0);
      this.Controls.SetChildIndex(this.textPackVolume, 0);
      this.Controls.SetChildIndex(this.textPackWeight, 0);
      this.Controls.SetChildIndex(this.textPackQuantity, 0);
      this.Controls.SetChildIndex(this.nbMinQty, 0);
      this.Controls.SetChildIndex(this.checkImmunobiological, 0);
      this.Controls.SetChildIndex(this.chkWeight, 0);
      this.Controls.SetChildIndex(this.seStorePlaceNew, 0);
      this.Controls.SetChildIndex(this.textBoxBoxPackingNumber, 0);
      this.Controls.SetChildIndex(this.chkIsPrescription, 0);
      this.Controls.SetChildIndex(this.sePKUList, 0);
      this.Controls.SetChildIndex(this.panelButtons, 0);
      this.Controls.SetChildIndex(this.chkIsDietarySupplement, 0);
      this.Controls.SetChildIndex(this.labelHeight, 0);
      this.Controls.SetChildIndex(this.labelWidth, 0);
      this.Controls.SetChildIndex(this.labelDepth, 0);
      this.Controls.SetChildIndex(this.labelWeight, 0);
      this.Controls.SetChildIndex(this.textWidth, 0);
      this.Controls.SetChildIndex(this.textDepth, 0);
      this.Controls.SetChildIndex(this.textWeight, 0);
      this.Controls.SetChildIndex(this.textHeight, 0);
      this.Controls.SetChildIndex(this.label14, 0);
      this.Controls.SetChildIndex(this.teTnved, 0);
      this.Controls.SetChildIndex(this.chkIsKiz, 0);
      this.Controls.SetChildIndex(this.pictureBoxEditableStatus, 0);
      this.Controls.SetChildIndex(this.chkAlcoholContent, 0);
      this.Controls.SetChildIndex(this.label15, 0);
      this.Controls.SetChildIndex(this.teGtin, 0);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxEditableStatus)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion  .Designer.cs
  }
}
