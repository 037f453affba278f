/*
 * Implements the goods search filter panel that a plugin form hosts above its grid. The edit
 * controls and one shared GoodsFilterValuesType are kept in step both ways: control handlers write
 * into FilterValues, and its change event writes back into the controls under a lock flag so the
 * two do not echo each other. The host reads the filter through GetValues, a positional list led
 * by the WHERE text, and re-queries via RefreshFilter on Enter, a scan, a picker choice or a check
 * box. Initialize binds the host, hooks grid preprocessing and restores two check boxes from a
 * per-user XML file saved on close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.Controls;
using ralraRex.CommonEx.GoodsConcurrence;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Server;
using TabOrder = ralraRex.MetaData.TabOrder;

namespace ralraRex.Dictionary.Client.Goods
{
  public class GoodsFilter : UserControl, IPluginComponent, IDataSourceFilterValues
  {
    /// <summary>
    /// Single filter state shared by every handler; readonly, so the GoodsFilterValueChanged
    /// subscription made in the constructor stays attached to the object that is actually used.
    /// </summary>
    private readonly GoodsFilterValuesType _filterValues = new GoodsFilterValuesType();
    /// <summary>
    /// Which filter control gets focus on load, resolved through GetFilterItem; Name unless
    /// changed.
    /// </summary>
    private EGoodsFilterMnemocode _activeControlMnemocode = EGoodsFilterMnemocode.Name;
    private DocTypeSelectGoods _docType;
    /// <summary>
    /// True only while Initialize applies saved settings, so the change handlers of those check
    /// boxes do not refresh a form that is still being set up.
    /// </summary>
    private bool _initializingSettings;
    /// <summary>
    /// Set while OnGoodsFilterValueChanged pushes values into controls; the TextChanged and
    /// CheckedChanged handlers skip writing back to FilterValues while it is true, which stops the
    /// update from looping.
    /// </summary>
    private bool _mIsLockChangeValueHandler;
    private PluginFormView _pluginForm;
    private GoodsFilterSettingsManager _settingsManager;
    private IContainer components;
    private ralraRexLabel lblFGName;
    private ralraRexLabel lblFGBarcode;
    private ralraRexLabel lblFGProducer;
    private ralraRexLabel lblFGCode;
    private ralraRexLabel lblFGTradeMark;
    [TabOrder.ControlName("Текст: Наименование")] private ralraRexTextEdit teFGName;
    [TabOrder.ControlName("Текст: Код")] private ralraRexTextEdit teFGCode;
    [TabOrder.ControlName("Текст: Производитель")] private ralraRexSelectEdit seFGProducer;
    [TabOrder.ControlName("Текст: Вид товара")] private ralraRexSelectEdit teFGGoodsKind;
    [TabOrder.ControlName("Текст: Торговая марка")] private ralraRexSelectEdit seFGTradeMark;
    [TabOrder.ControlName("Текст: Штрих код")] private ralraRexBarcodeTextBox teFGBarcode;
    private ToolTip toolTipMain;
    [TabOrder.ControlName("Флаг: Показывать удаленные")] private ralraRexCheckEdit checkDelete;
    private Label label1;
    [TabOrder.ControlName("Флаг: ЖНВЛП")] private CheckBox chkZNVLS;
    [TabOrder.ControlName("Флаг: ОА")] private CheckBox chkOA;
    [TabOrder.ControlName("Флаг: ПКУ")] private CheckBox chkPKKN;
    private ralraRexLabel ralraRexLabel1;
    private ralraRexLabel ralraRexLabel2;
    [TabOrder.ControlName("Текст: Действующее вещество")] private ralraRexSelectEdit teFGSubstance;
    [TabOrder.ControlName("Текст: Реестровая цена")] private TextBox teRegisterPrice;
    private ralraRexCheckEdit checkAllRows;
    private ralraRexCheckEdit chkAp;
    private ralraRexCheckEdit chkActive;
    private TableLayoutPanel tableLayoutPanel1;
    private Panel panel1;
    private Panel panel2;
    private TableLayoutPanel tableLayoutPanel2;
    private Panel panel3;
    private Panel panel4;
    private Panel panel5;
    private Panel panel6;
    private TableLayoutPanel tableLayoutPanel3;
    private Panel panel7;
    private Panel panel8;
    private Panel panel9;
    private CheckBox chkMIBP;
    private ralraRexCheckEdit checkOnlyGoodsActual;
    private ralraRexCheckEdit checkShowPhd;
    public GoodsFilter()
    {
      MetaComponent = null;
      // The value-changed subscription comes after InitializeComponent so that every control the
      // handler writes to already exists.
      this.InitializeComponent();

      this._filterValues.GoodsFilterValueChanged += this.OnGoodsFilterValueChanged;
      teFGName.Focus();
    }
    /// <summary>
    /// Builds the positional list the data source reads, so the order must not change: 0 WHERE
    /// text, 1 contract or null, 2 all-rows flag, 3 state contract or null, 4 assortment-plan flag,
    /// 5 IdContractorAp, 6 active assortment, 7 only actual goods, 8 checkShowPhd. The metaFilter
    /// argument is not consulted.
    /// </summary>
    public ArrayList GetValues(MetaFilter metaFilter)
    {
      var result = new ArrayList();

      string where = this.FilterValues.GetCurrentWhere();
      result.Add(where);

      object value4 = null;
      // An unset contract (Guid.Empty) is sent as null rather than as an id.
      if (this.Contract != Guid.Empty)
      {
        value4 = this.Contract;
      }
      result.Add(value4);

      result.Add(this.checkAllRows.Checked);

      object value6 = null;
      if (this.IdGosContract != Guid.Empty)
      {
        value6 = this.IdGosContract;
      }
      result.Add(value6);

      // chkAp starts hidden and becomes visible only once DocType is assigned, so before that the
      // plan flag is false whatever its check state.
      bool isApChecked = chkAp.Visible && chkAp.Checked;
      result.Add(isApChecked);
      result.Add(this.IdContractorAp);
      result.Add(this.chkActive.Checked);

      result.Add(this.checkOnlyGoodsActual.Checked);

      result.Add(checkShowPhd.Checked);

      return result;
    }

    [Browsable(false)]
    public Control Control
    {
      get { return this; }
    }

    [Browsable(false)]
    public MetaComponent MetaComponent { get; private set; }

    public void EditParameters(MetaComponent metaComponent)
    {
    }

    /// <summary>
    /// Captures the host, routes the grid's command preprocessing to OnPreProcessCommand and saves
    /// settings when the form closes. The cast throws for an IPluginForm that is not a
    /// PluginFormView; a null form is accepted, the hooks are skipped and the settings file is
    /// named by the suffix alone.
    /// </summary>
    public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
    {
      this._pluginForm = (PluginFormView) pluginForm;
      this.MetaComponent = metaComponent;
      if (this._pluginForm != null)
      {
        this._pluginForm.Grid().PreprocessCommand = this.OnPreProcessCommand;
        this._pluginForm.Closed += this.SaveSettings;
      }

      // The file name is the plugin mnemocode plus "$GoodsFilter": mnemocode GOODS gives
      // GOODS$GoodsFilter, which ChangeExtension turns into GOODS$GoodsFilter.xml before
      // Utils.ConfigFile combines it with the current user.
      string fileName = ((this._pluginForm != null ? this._pluginForm.MetaPlugin.Mnemocode : string.Empty)) + "$GoodsFilter";
      this._settingsManager = new GoodsFilterSettingsManager(Utils.ConfigFile(SecurityContextEx.Context.User, Path.ChangeExtension(fileName, "xml")));
      // Load returns null when the file is missing or unreadable, leaving both check boxes at
      // their designer default of unchecked.
      GoodsFilterSettings settings = this._settingsManager.Load();

      // Setting Checked fires chkActive_CheckedChanged and the handler of checkShowPhd, both of
      // which call RefreshFilter; the flag makes those calls return early, and finally clears it
      // even if a setter throws.
      this._initializingSettings = true;
      try
      {
        if (settings != null)
        {
          this.chkActive.Checked = settings.ActiveAssortment;
          this.checkShowPhd.Checked = settings.IsShowPhd;
        }
      }
      finally
      {
        this._initializingSettings = false;
      }
    }

    public void RefreshData()
    {
      this.RefreshData(false);
    }

    public bool UseMinDate
    {
      get { return false; }
    }
    public Guid Contract { get; set; }
    public Guid IdGosContract { get; set; }

    /// <summary>
    /// Assigning a document type shows the assortment-plan box, disables it when the warn level is
    /// Deny and pre-checks it for any level other than None, so None gives unchecked and enabled,
    /// Deny gives checked and disabled.
    /// </summary>
    public DocTypeSelectGoods DocType
    {
      get { return this._docType; }
      set
      {
        this._docType = value;

        DocTypeSelectGoodsApCheckWarnLevel warnLevel = DocTypeSelectGoodsApCheck.GetWarnLevel(this._docType);
        this.chkAp.Visible = true;
        this.chkAp.Enabled = warnLevel != DocTypeSelectGoodsApCheckWarnLevel.Deny;
        // The handler is detached around the Checked assignment so that choosing a document type
        // does not itself refresh the form.
        this.chkAp.CheckedChanged -= this.chkAp_CheckedChanged;
        this.chkAp.Checked = warnLevel != DocTypeSelectGoodsApCheckWarnLevel.None;
        this.chkAp.CheckedChanged += this.chkAp_CheckedChanged;
      }
    }

    public long IdContractorAp { get; set; }

    [Category("Misc"), Description("Значения фильтра"),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Browsable(true)]
    public GoodsFilterValuesType FilterValues
    {
      get { return this._filterValues; }
    }

    [Browsable(true), DefaultValue(EGoodsFilterMnemocode.Name),
    Description("Мнемокод контрола в который выставляется фокус ввода при загрузке (OnLoad()) контрола")]
    public EGoodsFilterMnemocode ActiveControlMnemocode
    {
      get { return _activeControlMnemocode; }
      set { _activeControlMnemocode = value; }
    }

    public bool ShowDeletedEnabled
    {
      get { return checkDelete.Enabled; }
      set { checkDelete.Enabled = value; }
    }

    public bool KizOnly
    {
      get { return this._filterValues.KizOnly; }
      set { this._filterValues.KizOnly = value; }
    }

    /// <summary>
    /// Runs on the host form's Closed event; only the two persisted check boxes are written, and
    /// nothing happens if Initialize never created the manager.
    /// </summary>
    private void SaveSettings(object sender, EventArgs e)
    {
      if (this._settingsManager == null)
      {
        return;
      }

      this._settingsManager.Save(new GoodsFilterSettings
      {
        ActiveAssortment = this.chkActive.Checked,
        IsShowPhd = checkShowPhd.Checked,
      });
    }

    /// <summary>
    /// Detaches the handlers Initialize attached, so the host form and its grid no longer hold
    /// delegates pointing back at this control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      this.ActiveControl = null;

      if (this._pluginForm != null)
      {
        this._pluginForm.Grid().PreprocessCommand = null;
        this._pluginForm.Closed -= this.SaveSettings;
      }

      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Splits the current name text into keywords and hands them to Concurence.PrepareGoods on the
    /// grid command's own connection, so the preparation shares the connection the query then runs
    /// on.
    /// </summary>
    private void PrepareGoods(SqlConnection connection)
    {
      string[] keywords = Concurence.SplitIntoKeywords(this.FilterValues.Name);
      Concurence.PrepareGoods(keywords, connection);
    }

    /// <summary>
    /// Called by the grid before it executes a command; only commands in the ralraRexClient filter
    /// context trigger the preparation.
    /// </summary>
    private void OnPreProcessCommand(object sender, PreprocessCommandEventArgs e)
    {
      if (e.Context == EFilterKind.ralraRexClient)
      {
        this.PrepareGoods(e.SqlCommand.Connection);
      }
    }

    public void RefreshData(bool reload)
    {
    }

    /// <summary>
    /// Reacts only to user clicks, since the DocType setter detaches it while changing the check
    /// state.
    /// </summary>
    private void chkAp_CheckedChanged(object sender, EventArgs e)
    {
      this.RefreshFilter();
    }

    /// <summary>
    /// Maps a mnemocode to its edit control; any mnemocode not listed returns null, which
    /// GoodsFilter_Load treats as no focus change.
    /// </summary>
    private Control GetFilterItem(EGoodsFilterMnemocode pMnemocode)
    {
      switch (pMnemocode)
      {
        case EGoodsFilterMnemocode.Name:
          return teFGName;
        case EGoodsFilterMnemocode.Code:
          return teFGCode;
        case EGoodsFilterMnemocode.Barcode:
          return teFGBarcode;
        case EGoodsFilterMnemocode.Producer:
          return seFGProducer;
        case EGoodsFilterMnemocode.TradeMark:
          return seFGTradeMark;
        case EGoodsFilterMnemocode.ShowDelete:
          return checkDelete;
        case EGoodsFilterMnemocode.Substance:
          return teFGSubstance;
        case EGoodsFilterMnemocode.GoodsKind:
          return teFGGoodsKind;
        case EGoodsFilterMnemocode.ZNVLS:
          return chkZNVLS;
        case EGoodsFilterMnemocode.OA:
          return chkOA;
        case EGoodsFilterMnemocode.PKKN:
          return chkPKKN;
        case EGoodsFilterMnemocode.RegisterPriceString:
          return teRegisterPrice;
      }

      return null;
    }

    [Description("Получить контрол который должен быть сфокусирован по умолчанию (при загрузке формы)")]
    public Control GetDefaultFocusedControl()
    {
      return GetFilterItem(this.ActiveControlMnemocode);
    }

    /// <summary>
    /// Only stores the mnemocode; focus moves on the next Load, exactly as when
    /// ActiveControlMnemocode is set.
    /// </summary>
    [Obsolete("Используйте свойство ActiveControlMnemocode")]
    public void SetFocusInFilterItem(EGoodsFilterMnemocode pMnemocode)
    {
      this._activeControlMnemocode = pMnemocode;
    }

    /// <summary>
    /// Central refresh used by every handler that should re-query. It does nothing while saved
    /// settings are applied; with a host form it asks the form to refresh, and without one it logs
    /// the WHERE text instead.
    /// </summary>
    private void RefreshFilter()
    {
      if (this._initializingSettings)
      {
        return;
      }

      if (_pluginForm != null)
      {
        _pluginForm.RefreshForm();
      }
      else
      {
        ralraRex.Common.Logger.Inform(this.FilterValues.GetCurrentWhere());
      }
    }

    /// <summary>
    /// Reflects a change made to FilterValues into the matching control. For dictionary fields
    /// DictMnemocode selects whether the name text or the numeric id is set, and check boxes change
    /// only when the value really is a bool, so a null leaves them as they are. Mnemocodes not
    /// listed are ignored.
    /// </summary>
    private void OnGoodsFilterValueChanged(object sender, GoodsFilterValueChangedEventArgs e)
    {
      try
      {
        // The lock makes the control handlers fired by these assignments skip writing back to
        // FilterValues; finally releases it even if a conversion throws.
        this._mIsLockChangeValueHandler = true;
        switch (e.Mnemocode)
        {
          case EGoodsFilterMnemocode.Name:
            teFGName.Value = Utils.GetString(e.Value);
            break;
          case EGoodsFilterMnemocode.Code:
            teFGCode.Value = Utils.GetString(e.Value);
            break;
          case EGoodsFilterMnemocode.Barcode:
            teFGBarcode.Text = Utils.GetString(e.Value);
            break;
          case EGoodsFilterMnemocode.Producer:
            switch (e.DictMnemocode)
            {
              case EDictValueMnemocode.Name:
                seFGProducer.Value = Utils.GetString(e.Value);
                break;
              case EDictValueMnemocode.ID:
                seFGProducer.ValueId = Utils.GetLong(e.Value);
                break;
            }

            break;
          case EGoodsFilterMnemocode.TradeMark:
            switch (e.DictMnemocode)
            {
              case EDictValueMnemocode.Name:
                seFGTradeMark.Value = Utils.GetString(e.Value);
                break;
              case EDictValueMnemocode.ID:
                seFGTradeMark.ValueId = Utils.GetLong(e.Value);
                break;
            }

            break;
          case EGoodsFilterMnemocode.ShowDelete:
            if (e.Value is bool)
            {
              checkDelete.Checked = Utils.GetBool(e.Value);
            }
            break;
          case EGoodsFilterMnemocode.Substance:
            switch (e.DictMnemocode)
            {
              case EDictValueMnemocode.Name:
                teFGSubstance.Value = Utils.GetString(e.Value);
                break;
              case EDictValueMnemocode.ID:
                teFGSubstance.ValueId = Utils.GetLong(e.Value);
                break;
            }

            break;
          case EGoodsFilterMnemocode.GoodsKind:
            switch (e.DictMnemocode)
            {
              case EDictValueMnemocode.Name:
                teFGGoodsKind.Value = Utils.GetString(e.Value);
                break;
              case EDictValueMnemocode.ID:
                teFGGoodsKind.ValueId = Utils.GetLong(e.Value);
                break;
            }

            break;
          case EGoodsFilterMnemocode.ZNVLS:
            if (e.Value is bool)
            {
              this.chkZNVLS.Checked = Utils.GetBool(e.Value);
            }
            break;
          case EGoodsFilterMnemocode.OA:
            if (e.Value is bool)
            {
              this.chkOA.Checked = Utils.GetBool(e.Value);
            }
            break;
          case EGoodsFilterMnemocode.PKKN:
            if (e.Value is bool)
            {
              this.chkPKKN.Checked = Utils.GetBool(e.Value);
            }
            break;
          case EGoodsFilterMnemocode.RegisterPriceString:
            teRegisterPrice.Text = Utils.GetString(e.Value);
            break;
        }
      }
      finally
      {
        this._mIsLockChangeValueHandler = false;
      }
    }

    /// <summary>
    /// Resets the producer name to empty and its id to 0, then re-queries at once.
    /// </summary>
    private void seFGProducer_CloseButtonClick(object sender, EventArgs e)
    {
      try
      {
        this.FilterValues.Producer.Name = string.Empty;
        this.FilterValues.Producer.ID = 0;
        this.RefreshFilter();
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// Opens the producer picker positioned on the current id; only an OK result with a non-null
    /// producer replaces name and id, so Cancel leaves the filter unchanged. The wrapper is
    /// disposed by using, and any exception is logged rather than shown.
    /// </summary>
    private void seFGProducer_SelectButtonClick(object sender, EventArgs e)
    {
      try
      {
        using (var Forma = new ProducerSelectWrapper())
        {
          Forma.IdProducer = this.seFGProducer.ValueId;
          if (Forma.Show() == EChooseResult.OK)
          {
            PRODUCER Producer = Forma.Producer;
            if (Producer != null)
            {
              this.FilterValues.Producer.Name = Producer.NAME;
              this.FilterValues.Producer.ID = Producer.ID_PRODUCER;
              this.RefreshFilter();
            }
          }
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// Same flow as the producer picker, but name and id come from the wrapper's own properties.
    /// </summary>
    private void seFGTradeMark_SelectButtonClick(object sender, EventArgs e)
    {
      try
      {
        using (var Forma = new TradeNameSelectWrapper())
        {
          Forma.IdTradeName = this.seFGTradeMark.ValueId;
          if (Forma.Show() == EChooseResult.OK)
          {
            this.FilterValues.TradeMark.Name = Forma.TextTradeName;
            this.FilterValues.TradeMark.ID = Forma.IdTradeName;
            this.RefreshFilter();
          }
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void seFGTradeMark_CloseButtonClick(object sender, EventArgs e)
    {
      try
      {
        this.FilterValues.TradeMark.Name = string.Empty;
        this.FilterValues.TradeMark.ID = 0;
        this.RefreshFilter();
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void Control_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Modifiers == Keys.None)
      {
        switch (e.KeyCode)
        {
          case Keys.Return:
            this.RefreshFilter();
            e.Handled = true;
            break;
          case Keys.Down:
            if (this._pluginForm != null && this._pluginForm.Grid() != null)
            {
              this._pluginForm.Grid().Activate();
              e.Handled = true;
            }
            break;
        }
      }

      if (e.Control && e.Shift && e.Alt)
      {
        switch (e.KeyCode)
        {
          case Keys.I:
            ralraRex.Common.Logger.Inform(this.FilterValues.GetCurrentWhere());
            break;
        }
      }
    }

    /// <summary>
    /// Typing only updates FilterValues; the grid is re-queried later by Enter or a scan, not on
    /// every keystroke.
    /// </summary>
    private void teFGName_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.Name = this.teFGName.Value;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void teFGCode_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.Code = this.teFGCode.Value;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void teFGBarcode_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.Barcode = teFGBarcode.Text;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// Typing in a dictionary field resets its id to 0, so a previously picked record id no longer
    /// accompanies text that may now differ from that record's name.
    /// </summary>
    private void seFGTradeMark_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.TradeMark.Name = this.seFGTradeMark.Value;
          this.FilterValues.TradeMark.ID = 0;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void seFGProducer_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.Producer.Name = this.seFGProducer.Value;
          this.FilterValues.Producer.ID = 0;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// Check boxes, unlike text fields, write their value and re-query immediately.
    /// </summary>
    private void checkDelete_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.ShowDelete = this.checkDelete.Checked;
          this.RefreshFilter();
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// Applies ActiveControlMnemocode when the control first loads; a null result keeps the default
    /// focus.
    /// </summary>
    private void GoodsFilter_Load(object sender, EventArgs e)
    {
      Control control = this.GetFilterItem(this._activeControlMnemocode);
      if (control != null)
      {
        this.ActiveControl = control;
      }
    }

    /// <summary>
    /// The barcode box raises DataReceived on a scan or, with SendDataRecivedOnEnter set, on Enter;
    /// either way the grid is re-queried.
    /// </summary>
    private void teFGBarcode_OnDataReceived(ScannerDataReceivedEventArgs e)
    {
      this.RefreshFilter();
    }

    /// <summary>
    /// Same picker pattern, with the name read from the chosen goods kind record and the id from
    /// the wrapper.
    /// </summary>
    private void teFGGoodsKind_SelectButtonClick(object sender, EventArgs e)
    {
      try
      {
        using (var Forma = new GoodsKindSelectWrapper())
        {
          Forma.IdGoodsKind = this.teFGGoodsKind.ValueId;
          if (Forma.Show() == EChooseResult.OK)
          {
            this.FilterValues.GoodsKind.Name = Forma.GoodsKind.NAME;
            this.FilterValues.GoodsKind.ID = Forma.IdGoodsKind;
            this.RefreshFilter();
          }
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void teFGGoodsKind_CloseButtonClick(object sender, EventArgs e)
    {
      try
      {
        this.FilterValues.GoodsKind.Name = string.Empty;
        this.FilterValues.GoodsKind.ID = 0;
        this.RefreshFilter();
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void teFGGoodsKind_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.GoodsKind.Name = this.teFGGoodsKind.Value;
          this.FilterValues.GoodsKind.ID = 0;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// Same picker pattern for the active substance.
    /// </summary>
    private void teFGSubstance_SelectButtonClick(object sender, EventArgs e)
    {
      try
      {
        using (var Forma = new SubstanceSelectWrapper())
        {
          Forma.IdSubstance = this.teFGSubstance.ValueId;
          if (Forma.Show() == EChooseResult.OK)
          {
            this.FilterValues.Substance.Name = Forma.Substance.NAME;
            this.FilterValues.Substance.ID = Forma.IdSubstance;
            this.RefreshFilter();
          }
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void teFGSubstance_CloseButtonClick(object sender, EventArgs e)
    {
      try
      {
        this.FilterValues.Substance.Name = string.Empty;
        this.FilterValues.Substance.ID = 0;
        this.RefreshFilter();
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void teFGSubstance_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.Substance.Name = this.teFGSubstance.Value;
          this.FilterValues.Substance.ID = 0;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void teRegisterPrice_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.RegisterPriceString = this.teRegisterPrice.Text;
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// Allows digits, '.', ',', '-' and control keys such as Backspace; anything else is swallowed,
    /// so typing "1,5" goes through while typing 'a' or a space adds nothing.
    /// </summary>
    private void teRegisterPrice_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != ',' && e.KeyChar != '-' && !char.IsControl(e.KeyChar))
      {
        e.Handled = true;
        e.KeyChar = '\0';
      }
    }

    /// <summary>
    /// IsMIBP is written to FilterValues only; OnGoodsFilterValueChanged has no case that maps it
    /// back to this box.
    /// </summary>
    private void chkMIBP_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.IsMIBP = this.chkMIBP.Checked;
          this.RefreshFilter();
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void chkZNVLS_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          FilterValues.IsZNVLS = this.chkZNVLS.Checked;
          RefreshFilter();
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void chkOA_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          FilterValues.IsOA = this.chkOA.Checked;
          RefreshFilter();
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    private void chkPKKN_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          this.FilterValues.IsPKKN = this.chkPKKN.Checked;
          this.RefreshFilter();
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// AllRows goes into FilterValues and, separately, into GetValues at position 2.
    /// </summary>
    private void checkAllRows_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if (!this._mIsLockChangeValueHandler)
        {
          FilterValues.AllRows = checkAllRows.Checked;
          RefreshFilter();
        }
      }
      catch (Exception exc)
      {
        Logger.Exception(exc);
      }
    }

    /// <summary>
    /// This flag is not kept in FilterValues; its state reaches the query only through GetValues,
    /// so a refresh is all that is needed.
    /// </summary>
    private void chkActive_CheckedChanged(object sender, EventArgs e)
    {
      this.RefreshFilter();
    }

    /// <summary>
    /// Also wired to checkShowPhd's CheckedChanged, so both view flags re-query the same way.
    /// </summary>
    private void checkOnlyGoodsActual_CheckedChanged(object sender, EventArgs e)
    {
      this.RefreshFilter();
    }

    /// <summary>
    /// Designer layout of three docked table rows: name, producer and plan flags; goods kind, trade
    /// mark and substance; code and barcode, marks and price, view flags. They are added to
    /// Controls in reverse so that tableLayoutPanel1, added last, docks at the top. Select edits
    /// open their pickers with Ctrl+Space.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
      this.teFGBarcode = new ralraRex.CommonEx.Controls.ralraRexBarcodeTextBox();
      this.seFGTradeMark = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
      this.seFGProducer = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
      this.teFGCode = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
      this.teFGName = new ralraRex.Controls.NewControls.ralraRexTextEdit(this.components);
      this.teFGGoodsKind = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
      this.teFGSubstance = new ralraRex.Controls.NewControls.ralraRexSelectEdit(this.components);
      this.checkDelete = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.lblFGTradeMark = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
      this.lblFGCode = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
      this.lblFGProducer = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
      this.lblFGBarcode = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
      this.lblFGName = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
      this.label1 = new System.Windows.Forms.Label();
      this.chkZNVLS = new System.Windows.Forms.CheckBox();
      this.chkOA = new System.Windows.Forms.CheckBox();
      this.chkPKKN = new System.Windows.Forms.CheckBox();
      this.ralraRexLabel1 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
      this.ralraRexLabel2 = new ralraRex.Controls.NewControls.ralraRexLabel(this.components);
      this.teRegisterPrice = new System.Windows.Forms.TextBox();
      this.checkAllRows = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.chkAp = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.chkActive = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel6 = new System.Windows.Forms.Panel();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.panel3 = new System.Windows.Forms.Panel();
      this.panel4 = new System.Windows.Forms.Panel();
      this.panel5 = new System.Windows.Forms.Panel();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.panel7 = new System.Windows.Forms.Panel();
      this.panel8 = new System.Windows.Forms.Panel();
      this.chkMIBP = new System.Windows.Forms.CheckBox();
      this.panel9 = new System.Windows.Forms.Panel();
      this.checkShowPhd = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.checkOnlyGoodsActual = new ralraRex.Controls.NewControls.ralraRexCheckEdit();
      this.tableLayoutPanel1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel6.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel4.SuspendLayout();
      this.panel5.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.panel7.SuspendLayout();
      this.panel8.SuspendLayout();
      this.panel9.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolTipMain
      // 
      this.toolTipMain.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      this.toolTipMain.ToolTipTitle = "Описание";
      // 
      // teFGBarcode
      // 
      this.teFGBarcode.AutoValidating = false;
      this.teFGBarcode.BackColor = System.Drawing.SystemColors.Window;
      this.teFGBarcode.BarcodeType = ralraRex.CommonEx.Controls.BarcodeType.ean13;
      this.teFGBarcode.Location = new System.Drawing.Point(208, 3);
      this.teFGBarcode.MaxLength = 13;
      this.teFGBarcode.Name = "teFGBarcode";
      this.teFGBarcode.SendDataRecivedOnEnter = true;
      this.teFGBarcode.Size = new System.Drawing.Size(86, 20);
      this.teFGBarcode.TabIndex = 14;
      this.toolTipMain.SetToolTip(this.teFGBarcode, "Штрих-код");
      this.teFGBarcode.UseBarcodeValidation = false;
      this.teFGBarcode.DataReceived += new ralraRex.CommonEx.Controls.ScannerDataReceivedHandler(this.teFGBarcode_OnDataReceived);
      this.teFGBarcode.TextChanged += new System.EventHandler(this.teFGBarcode_TextChanged);
      this.teFGBarcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // seFGTradeMark
      // 
      this.seFGTradeMark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seFGTradeMark.BackColor = System.Drawing.SystemColors.Window;
      this.seFGTradeMark.CloseButtonShortcut = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control));
      this.seFGTradeMark.DataMember = "NAME_RUS";
      this.seFGTradeMark.DataMemberId = "ID_TRADE_NAME";
      this.seFGTradeMark.EnterMoveNextControl = false;
      this.seFGTradeMark.Location = new System.Drawing.Point(96, 3);
      this.seFGTradeMark.Name = "seFGTradeMark";
      this.seFGTradeMark.NumericOnly = false;
      this.seFGTradeMark.SelectButtonShortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
      this.seFGTradeMark.Size = new System.Drawing.Size(240, 20);
      this.seFGTradeMark.TabIndex = 8;
      this.toolTipMain.SetToolTip(this.seFGTradeMark, "Торговая марка (РУССКОЕ НАИМЕНОВАНИЕ) (Ctrl+Space)");
      this.seFGTradeMark.Value = "";
      this.seFGTradeMark.ValueId = ((long)(0));
      this.seFGTradeMark.SelectButtonClick += new System.EventHandler(this.seFGTradeMark_SelectButtonClick);
      this.seFGTradeMark.CloseButtonClick += new System.EventHandler(this.seFGTradeMark_CloseButtonClick);
      this.seFGTradeMark.TextChanged += new System.EventHandler(this.seFGTradeMark_TextChanged);
      this.seFGTradeMark.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // seFGProducer
      // 
      this.seFGProducer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.seFGProducer.BackColor = System.Drawing.SystemColors.Window;
      this.seFGProducer.CloseButtonShortcut = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control));
      this.seFGProducer.DataMember = "PRODUCER_NAME";
      this.seFGProducer.DataMemberId = "ID_PRODUCER";
      this.seFGProducer.EnterMoveNextControl = false;
      this.seFGProducer.Location = new System.Drawing.Point(96, 0);
      this.seFGProducer.Name = "seFGProducer";
      this.seFGProducer.NumericOnly = false;
      this.seFGProducer.SelectButtonShortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
      this.seFGProducer.Size = new System.Drawing.Size(240, 20);
      this.seFGProducer.TabIndex = 4;
      this.toolTipMain.SetToolTip(this.seFGProducer, "Производитель (Ctrl+Space)");
      this.seFGProducer.Value = "";
      this.seFGProducer.ValueId = ((long)(0));
      this.seFGProducer.SelectButtonClick += new System.EventHandler(this.seFGProducer_SelectButtonClick);
      this.seFGProducer.CloseButtonClick += new System.EventHandler(this.seFGProducer_CloseButtonClick);
      this.seFGProducer.TextChanged += new System.EventHandler(this.seFGProducer_TextChanged);
      this.seFGProducer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // teFGCode
      // 
      this.teFGCode.BackColor = System.Drawing.SystemColors.Window;
      this.teFGCode.DataMember = "CODE";
      this.teFGCode.EnterMoveNextControl = false;
      this.teFGCode.Location = new System.Drawing.Point(95, 3);
      this.teFGCode.MaxLength = 16;
      this.teFGCode.Name = "teFGCode";
      this.teFGCode.NumericOnly = false;
      this.teFGCode.Size = new System.Drawing.Size(77, 20);
      this.teFGCode.TabIndex = 12;
      this.toolTipMain.SetToolTip(this.teFGCode, "Код товара");
      this.teFGCode.Value = "";
      this.teFGCode.TextChanged += new System.EventHandler(this.teFGCode_TextChanged);
      this.teFGCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // teFGName
      // 
      this.teFGName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.teFGName.BackColor = System.Drawing.SystemColors.Window;
      this.teFGName.DataMember = "NAME";
      this.teFGName.EnterMoveNextControl = true;
      this.teFGName.Location = new System.Drawing.Point(95, 0);
      this.teFGName.Name = "teFGName";
      this.teFGName.NumericOnly = false;
      this.teFGName.Size = new System.Drawing.Size(241, 20);
      this.teFGName.TabIndex = 1;
      this.toolTipMain.SetToolTip(this.teFGName, "Наименование номенклатуры");
      this.teFGName.Value = "";
      this.teFGName.TextChanged += new System.EventHandler(this.teFGName_TextChanged);
      this.teFGName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // teFGGoodsKind
      // 
      this.teFGGoodsKind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.teFGGoodsKind.BackColor = System.Drawing.SystemColors.Window;
      this.teFGGoodsKind.CloseButtonShortcut = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control));
      this.teFGGoodsKind.DataMember = "NAME";
      this.teFGGoodsKind.DataMemberId = "ID_GOODS_KIND";
      this.teFGGoodsKind.EnterMoveNextControl = false;
      this.teFGGoodsKind.Location = new System.Drawing.Point(95, 3);
      this.teFGGoodsKind.Name = "teFGGoodsKind";
      this.teFGGoodsKind.NumericOnly = false;
      this.teFGGoodsKind.SelectButtonShortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
      this.teFGGoodsKind.Size = new System.Drawing.Size(241, 20);
      this.teFGGoodsKind.TabIndex = 6;
      this.toolTipMain.SetToolTip(this.teFGGoodsKind, "Вид товара (Ctrl+Space)");
      this.teFGGoodsKind.Value = "";
      this.teFGGoodsKind.ValueId = ((long)(0));
      this.teFGGoodsKind.SelectButtonClick += new System.EventHandler(this.teFGGoodsKind_SelectButtonClick);
      this.teFGGoodsKind.CloseButtonClick += new System.EventHandler(this.teFGGoodsKind_CloseButtonClick);
      this.teFGGoodsKind.TextChanged += new System.EventHandler(this.teFGGoodsKind_TextChanged);
      this.teFGGoodsKind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // teFGSubstance
      // 
      this.teFGSubstance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.teFGSubstance.BackColor = System.Drawing.SystemColors.Window;
      this.teFGSubstance.CloseButtonShortcut = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control));
      this.teFGSubstance.DataMember = "NAME";
      this.teFGSubstance.DataMemberId = "ID_SUBSTANCE";
      this.teFGSubstance.EnterMoveNextControl = false;
      this.teFGSubstance.Location = new System.Drawing.Point(86, 3);
      this.teFGSubstance.Name = "teFGSubstance";
      this.teFGSubstance.NumericOnly = false;
      this.teFGSubstance.SelectButtonShortcut = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control)));
      this.teFGSubstance.Size = new System.Drawing.Size(204, 20);
      this.teFGSubstance.TabIndex = 10;
      this.toolTipMain.SetToolTip(this.teFGSubstance, "Действующее вещество (Ctrl+Space)");
      this.teFGSubstance.Value = "";
      this.teFGSubstance.ValueId = ((long)(0));
      this.teFGSubstance.SelectButtonClick += new System.EventHandler(this.teFGSubstance_SelectButtonClick);
      this.teFGSubstance.CloseButtonClick += new System.EventHandler(this.teFGSubstance_CloseButtonClick);
      this.teFGSubstance.TextChanged += new System.EventHandler(this.teFGSubstance_TextChanged);
      this.teFGSubstance.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // checkDelete
      // 
      this.checkDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.checkDelete.AutoSize = true;
      this.checkDelete.DataMember = null;
      this.checkDelete.Location = new System.Drawing.Point(14, 5);
      this.checkDelete.Name = "checkDelete";
      this.checkDelete.Size = new System.Drawing.Size(84, 17);
      this.checkDelete.TabIndex = 24;
      this.checkDelete.Text = "Удаленные";
      this.checkDelete.UseVisualStyleBackColor = true;
      this.checkDelete.Value = false;
      this.checkDelete.ValueRequired = false;
      this.checkDelete.CheckedChanged += new System.EventHandler(this.checkDelete_CheckedChanged);
      this.checkDelete.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // lblFGTradeMark
      // 
      this.lblFGTradeMark.AutoSize = true;
      this.lblFGTradeMark.Location = new System.Drawing.Point(3, 6);
      this.lblFGTradeMark.Name = "lblFGTradeMark";
      this.lblFGTradeMark.Size = new System.Drawing.Size(90, 13);
      this.lblFGTradeMark.TabIndex = 7;
      this.lblFGTradeMark.Text = "Торговая марка";
      // 
      // lblFGCode
      // 
      this.lblFGCode.AutoSize = true;
      this.lblFGCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lblFGCode.Location = new System.Drawing.Point(22, 6);
      this.lblFGCode.Name = "lblFGCode";
      this.lblFGCode.Size = new System.Drawing.Size(67, 13);
      this.lblFGCode.TabIndex = 11;
      this.lblFGCode.Text = "Код товара:";
      // 
      // lblFGProducer
      // 
      this.lblFGProducer.AutoSize = true;
      this.lblFGProducer.Location = new System.Drawing.Point(4, 3);
      this.lblFGProducer.Name = "lblFGProducer";
      this.lblFGProducer.Size = new System.Drawing.Size(89, 13);
      this.lblFGProducer.TabIndex = 3;
      this.lblFGProducer.Text = "Производитель:";
      // 
      // lblFGBarcode
      // 
      this.lblFGBarcode.AutoSize = true;
      this.lblFGBarcode.Location = new System.Drawing.Point(178, 6);
      this.lblFGBarcode.Name = "lblFGBarcode";
      this.lblFGBarcode.Size = new System.Drawing.Size(26, 13);
      this.lblFGBarcode.TabIndex = 13;
      this.lblFGBarcode.Text = "ШК:";
      // 
      // lblFGName
      // 
      this.lblFGName.AutoSize = true;
      this.lblFGName.Location = new System.Drawing.Point(3, 3);
      this.lblFGName.Name = "lblFGName";
      this.lblFGName.Size = new System.Drawing.Size(86, 13);
      this.lblFGName.TabIndex = 0;
      this.lblFGName.Text = "Наименование:";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(173, 6);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(38, 13);
      this.label1.TabIndex = 18;
      this.label1.Text = "ПЗЦП";
      // 
      // chkZNVLS
      // 
      this.chkZNVLS.AutoSize = true;
      this.chkZNVLS.Location = new System.Drawing.Point(7, 5);
      this.chkZNVLS.Name = "chkZNVLS";
      this.chkZNVLS.Size = new System.Drawing.Size(68, 17);
      this.chkZNVLS.TabIndex = 15;
      this.chkZNVLS.Text = "ЖНВЛП";
      this.chkZNVLS.UseVisualStyleBackColor = true;
      this.chkZNVLS.CheckedChanged += new System.EventHandler(this.chkZNVLS_CheckedChanged);
      this.chkZNVLS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // chkOA
      // 
      this.chkOA.AutoSize = true;
      this.chkOA.Location = new System.Drawing.Point(75, 5);
      this.chkOA.Name = "chkOA";
      this.chkOA.Size = new System.Drawing.Size(41, 17);
      this.chkOA.TabIndex = 16;
      this.chkOA.Text = "ОА";
      this.chkOA.UseVisualStyleBackColor = true;
      this.chkOA.CheckedChanged += new System.EventHandler(this.chkOA_CheckedChanged);
      this.chkOA.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // chkPKKN
      // 
      this.chkPKKN.AutoSize = true;
      this.chkPKKN.Location = new System.Drawing.Point(119, 5);
      this.chkPKKN.Name = "chkPKKN";
      this.chkPKKN.Size = new System.Drawing.Size(49, 17);
      this.chkPKKN.TabIndex = 17;
      this.chkPKKN.Text = "ПКУ";
      this.chkPKKN.UseVisualStyleBackColor = true;
      this.chkPKKN.CheckedChanged += new System.EventHandler(this.chkPKKN_CheckedChanged);
      this.chkPKKN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // ralraRexLabel1
      // 
      this.ralraRexLabel1.AutoSize = true;
      this.ralraRexLabel1.Location = new System.Drawing.Point(22, 6);
      this.ralraRexLabel1.Name = "ralraRexLabel1";
      this.ralraRexLabel1.Size = new System.Drawing.Size(67, 13);
      this.ralraRexLabel1.TabIndex = 5;
      this.ralraRexLabel1.Text = "Вид товара:";
      // 
      // ralraRexLabel2
      // 
      this.ralraRexLabel2.AutoSize = true;
      this.ralraRexLabel2.Location = new System.Drawing.Point(5, 6);
      this.ralraRexLabel2.Name = "ralraRexLabel2";
      this.ralraRexLabel2.Size = new System.Drawing.Size(75, 13);
      this.ralraRexLabel2.TabIndex = 9;
      this.ralraRexLabel2.Text = "Действ. в-во:";
      // 
      // teRegisterPrice
      // 
      this.teRegisterPrice.Location = new System.Drawing.Point(214, 3);
      this.teRegisterPrice.Name = "teRegisterPrice";
      this.teRegisterPrice.Size = new System.Drawing.Size(43, 20);
      this.teRegisterPrice.TabIndex = 19;
      this.teRegisterPrice.TextChanged += new System.EventHandler(this.teRegisterPrice_TextChanged);
      this.teRegisterPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      this.teRegisterPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.teRegisterPrice_KeyPress);
      // 
      // checkAllRows
      // 
      this.checkAllRows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.checkAllRows.AutoSize = true;
      this.checkAllRows.DataMember = null;
      this.checkAllRows.Location = new System.Drawing.Point(101, 5);
      this.checkAllRows.Name = "checkAllRows";
      this.checkAllRows.Size = new System.Drawing.Size(83, 17);
      this.checkAllRows.TabIndex = 25;
      this.checkAllRows.Text = "Все строки";
      this.checkAllRows.UseVisualStyleBackColor = true;
      this.checkAllRows.Value = false;
      this.checkAllRows.ValueRequired = false;
      this.checkAllRows.CheckedChanged += new System.EventHandler(this.checkAllRows_CheckedChanged);
      // 
      // chkAp
      // 
      this.chkAp.AutoSize = true;
      this.chkAp.DataMember = null;
      this.chkAp.Location = new System.Drawing.Point(3, 2);
      this.chkAp.Name = "chkAp";
      this.chkAp.Size = new System.Drawing.Size(140, 17);
      this.chkAp.TabIndex = 22;
      this.chkAp.Text = "Ассортиментный план";
      this.chkAp.UseVisualStyleBackColor = true;
      this.chkAp.Value = false;
      this.chkAp.ValueRequired = false;
      this.chkAp.Visible = false;
      this.chkAp.CheckedChanged += new System.EventHandler(this.chkAp_CheckedChanged);
      // 
      // chkActive
      // 
      this.chkActive.AutoSize = true;
      this.chkActive.DataMember = null;
      this.chkActive.Location = new System.Drawing.Point(148, 2);
      this.chkActive.Name = "chkActive";
      this.chkActive.Size = new System.Drawing.Size(145, 17);
      this.chkActive.TabIndex = 23;
      this.chkActive.Text = "Активный ассортимент";
      this.chkActive.UseVisualStyleBackColor = true;
      this.chkActive.Value = false;
      this.chkActive.ValueRequired = false;
      this.chkActive.CheckedChanged += new System.EventHandler(this.chkActive_CheckedChanged);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 298F));
      this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.panel6, 2, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(976, 24);
      this.tableLayoutPanel1.TabIndex = 28;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.lblFGName);
      this.panel1.Controls.Add(this.teFGName);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 3);
      this.panel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(339, 21);
      this.panel1.TabIndex = 0;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.seFGProducer);
      this.panel2.Controls.Add(this.lblFGProducer);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(339, 3);
      this.panel2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(339, 21);
      this.panel2.TabIndex = 1;
      // 
      // panel6
      // 
      this.panel6.Controls.Add(this.chkActive);
      this.panel6.Controls.Add(this.chkAp);
      this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel6.Location = new System.Drawing.Point(678, 3);
      this.panel6.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.panel6.Name = "panel6";
      this.panel6.Size = new System.Drawing.Size(298, 21);
      this.panel6.TabIndex = 2;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 3;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 298F));
      this.tableLayoutPanel2.Controls.Add(this.panel3, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.panel4, 1, 0);
      this.tableLayoutPanel2.Controls.Add(this.panel5, 2, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 24);
      this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(976, 25);
      this.tableLayoutPanel2.TabIndex = 29;
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.teFGGoodsKind);
      this.panel3.Controls.Add(this.ralraRexLabel1);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel3.Location = new System.Drawing.Point(0, 0);
      this.panel3.Margin = new System.Windows.Forms.Padding(0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(339, 25);
      this.panel3.TabIndex = 0;
      // 
      // panel4
      // 
      this.panel4.Controls.Add(this.seFGTradeMark);
      this.panel4.Controls.Add(this.lblFGTradeMark);
      this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel4.Location = new System.Drawing.Point(339, 0);
      this.panel4.Margin = new System.Windows.Forms.Padding(0);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(339, 25);
      this.panel4.TabIndex = 1;
      // 
      // panel5
      // 
      this.panel5.Controls.Add(this.teFGSubstance);
      this.panel5.Controls.Add(this.ralraRexLabel2);
      this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel5.Location = new System.Drawing.Point(678, 0);
      this.panel5.Margin = new System.Windows.Forms.Padding(0);
      this.panel5.Name = "panel5";
      this.panel5.Size = new System.Drawing.Size(298, 25);
      this.panel5.TabIndex = 2;
      // 
      // tableLayoutPanel3
      // 
      this.tableLayoutPanel3.ColumnCount = 3;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.70206F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.29794F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel3.Controls.Add(this.panel7, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.panel8, 1, 0);
      this.tableLayoutPanel3.Controls.Add(this.panel9, 2, 0);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
      this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 49);
      this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 1;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.Size = new System.Drawing.Size(976, 26);
      this.tableLayoutPanel3.TabIndex = 30;
      // 
      // panel7
      // 
      this.panel7.Controls.Add(this.teFGBarcode);
      this.panel7.Controls.Add(this.lblFGBarcode);
      this.panel7.Controls.Add(this.lblFGCode);
      this.panel7.Controls.Add(this.teFGCode);
      this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel7.Location = new System.Drawing.Point(0, 0);
      this.panel7.Margin = new System.Windows.Forms.Padding(0);
      this.panel7.MinimumSize = new System.Drawing.Size(300, 0);
      this.panel7.Name = "panel7";
      this.panel7.Size = new System.Drawing.Size(300, 26);
      this.panel7.TabIndex = 0;
      // 
      // panel8
      // 
      this.panel8.Controls.Add(this.chkMIBP);
      this.panel8.Controls.Add(this.chkZNVLS);
      this.panel8.Controls.Add(this.label1);
      this.panel8.Controls.Add(this.chkOA);
      this.panel8.Controls.Add(this.chkPKKN);
      this.panel8.Controls.Add(this.teRegisterPrice);
      this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel8.Location = new System.Drawing.Point(298, 0);
      this.panel8.Margin = new System.Windows.Forms.Padding(0);
      this.panel8.MinimumSize = new System.Drawing.Size(325, 0);
      this.panel8.Name = "panel8";
      this.panel8.Size = new System.Drawing.Size(327, 26);
      this.panel8.TabIndex = 1;
      // 
      // chkMIBP
      // 
      this.chkMIBP.AutoSize = true;
      this.chkMIBP.Location = new System.Drawing.Point(264, 5);
      this.chkMIBP.Name = "chkMIBP";
      this.chkMIBP.Size = new System.Drawing.Size(58, 17);
      this.chkMIBP.TabIndex = 15;
      this.chkMIBP.Text = "МИБП";
      this.chkMIBP.UseVisualStyleBackColor = true;
      this.chkMIBP.CheckedChanged += new System.EventHandler(this.chkMIBP_CheckedChanged);
      this.chkMIBP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      // 
      // panel9
      // 
      this.panel9.Controls.Add(this.checkShowPhd);
      this.panel9.Controls.Add(this.checkOnlyGoodsActual);
      this.panel9.Controls.Add(this.checkAllRows);
      this.panel9.Controls.Add(this.checkDelete);
      this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel9.Location = new System.Drawing.Point(625, 0);
      this.panel9.Margin = new System.Windows.Forms.Padding(0);
      this.panel9.Name = "panel9";
      this.panel9.Size = new System.Drawing.Size(351, 26);
      this.panel9.TabIndex = 2;
      // 
      // checkShowPhd
      // 
      this.checkShowPhd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.checkShowPhd.AutoSize = true;
      this.checkShowPhd.DataMember = null;
      this.checkShowPhd.Location = new System.Drawing.Point(280, 5);
      this.checkShowPhd.Name = "checkShowPhd";
      this.checkShowPhd.Size = new System.Drawing.Size(54, 17);
      this.checkShowPhd.TabIndex = 27;
      this.checkShowPhd.Text = "УвКС";
      this.checkShowPhd.UseVisualStyleBackColor = true;
      this.checkShowPhd.Value = false;
      this.checkShowPhd.ValueRequired = false;
      this.checkShowPhd.CheckedChanged += new System.EventHandler(this.checkOnlyGoodsActual_CheckedChanged);
      // 
      // checkOnlyGoodsActual
      // 
      this.checkOnlyGoodsActual.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.checkOnlyGoodsActual.AutoSize = true;
      this.checkOnlyGoodsActual.DataMember = null;
      this.checkOnlyGoodsActual.Location = new System.Drawing.Point(191, 5);
      this.checkOnlyGoodsActual.Name = "checkOnlyGoodsActual";
      this.checkOnlyGoodsActual.Size = new System.Drawing.Size(87, 17);
      this.checkOnlyGoodsActual.TabIndex = 26;
      this.checkOnlyGoodsActual.Text = "Актуальные";
      this.checkOnlyGoodsActual.UseVisualStyleBackColor = true;
      this.checkOnlyGoodsActual.Value = false;
      this.checkOnlyGoodsActual.ValueRequired = false;
      this.checkOnlyGoodsActual.CheckedChanged += new System.EventHandler(this.checkOnlyGoodsActual_CheckedChanged);
      // 
      // GoodsFilter
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel3);
      this.Controls.Add(this.tableLayoutPanel2);
      this.Controls.Add(this.tableLayoutPanel1);
      this.MinimumSize = new System.Drawing.Size(900, 75);
      this.Name = "GoodsFilter";
      this.Size = new System.Drawing.Size(976, 76);
      this.toolTipMain.SetToolTip(this, "Задайте необходимые параметры фильтрации");
      this.Load += new System.EventHandler(this.GoodsFilter_Load);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Control_KeyDown);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.panel6.ResumeLayout(false);
      this.panel6.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel3.PerformLayout();
      this.panel4.ResumeLayout(false);
      this.panel4.PerformLayout();
      this.panel5.ResumeLayout(false);
      this.panel5.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.panel7.ResumeLayout(false);
      this.panel7.PerformLayout();
      this.panel8.ResumeLayout(false);
      this.panel8.PerformLayout();
      this.panel9.ResumeLayout(false);
      this.panel9.PerformLayout();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Per-user settings kept between sessions: only the active-assortment and checkShowPhd states.
    /// </summary>
    private sealed class GoodsFilterSettings
    {
      [XmlProperty("ActiveAssortment")]
      public bool ActiveAssortment { get; set; }

      [XmlProperty("IsShowPhd")]
      public bool IsShowPhd { get; set; }
    }

    /// <summary>
    /// Reads and writes the settings file at a path fixed at construction.
    /// </summary>
    private sealed class GoodsFilterSettingsManager
    {
      private readonly string _settingsFilePath;

      public GoodsFilterSettingsManager(string settingsFilePath)
      {
        this._settingsFilePath = settingsFilePath;
      }

      /// <summary>
      /// Any failure, including a missing file or unreadable XML, yields null instead of an
      /// exception, and Initialize then keeps the defaults.
      /// </summary>
      public GoodsFilterSettings Load()
      {
        try
        {
          var doc = new XmlDocument();
          // With no resolver, external resources referenced by the file, such as DTDs or entities,
          // are not fetched.
          doc.XmlResolver = null;
          doc.Load(_settingsFilePath);

          return (GoodsFilterSettings)ObjectXmlSerializer.FromXml(doc, typeof(GoodsFilterSettings));
        }
        catch
        {
          return null;
        }
      }

      /// <summary>
      /// Unlike Load there is no catch, so a write failure propagates to the caller, here the host
      /// form's Closed handler.
      /// </summary>
      public void Save(GoodsFilterSettings value)
      {
        XmlDocument doc = ObjectXmlSerializer.ToXml(value);
        doc.Save(this._settingsFilePath);
      }
    }
  }
}
