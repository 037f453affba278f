/*
 * Text box that turns a hardware barcode scan into a goods lookup and reports the result through
 * GoodsChanged. A scan arrives through DataReceived in BarCodeReceived, which calls SelectGoods.
 * SelectGoods reads Text, normalizes KIZ marking codes and runs the defective-return and optional
 * database checks. It then raises BeforeSelectGoods so handlers can cancel or set the store and
 * contractor, and looks the goods up by barcode, retrying with a leading quantity split off. Any
 * result except KIZ_ERR is passed on to GoodsChanged. Keystroke timing sets IsScanned, and a
 * system option read once per process decides whether typed KIZ text is corrected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ralraRex.Client.Core.Controls;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Client.Controls
{
  public class ralraRexBarCodeGoodsSelectTextBox : ralraRexBarcodeTextBox
  {
    private DataService_BL dataService;
    private GOODS_BL goodsBL;
    /// <summary>
    /// One-slot holder for the cached system option. Null means it has not been read yet, and the
    /// array itself serves as the lock object.
    /// </summary>
    private static bool?[] GTINScanLanguageCorrectSysOptionHolder = new bool?[1];
    /// <summary>
    /// OnKeyPress treats keystrokes that come closer together than 50 ms as scanned input.
    /// </summary>
    private readonly TimeSpan _delay = new TimeSpan(0, 0, 0, 0, 50);
    private DateTime _lastClick = DateTime.UtcNow;
    public event EventHandler<SelectGoodsCancelEventArgs> BeforeSelectGoods;

    public event EventHandler<GoodsChangedEventArgs> GoodsChanged;

    public ralraRexBarCodeGoodsSelectTextBox()
    {
      // In the designer no business objects are created and no scanner handler is attached, so
      // goodsBL stays null there.
      if (!Utils.IsDesignMode((Control)this))
        InitChild();
      // SelectGoods calls this indicator without a null check, so a non-null default is set here;
      // replace it only with another non-null indicator.
      SKValusIndicator = (ISKValusIndicator)new SKValusIndicatorEmpty();
      KeyPress += new KeyPressEventHandler(OnKeyPress);
    }

    private void InitChild()
    {
      goodsBL = new GOODS_BL();
      dataService = new DataService_BL();
      BarcodeType = BarcodeType.BarcodeHardware;
      DataReceived += new ScannerDataReceivedHandler(BarCodeReceived);
      AutoValidating = false;
    }

    public ISKValusIndicator SKValusIndicator { get; set; }

    public bool ExcludeGoodsNotForSale { get; set; }

    public bool KizSpecialValidation { get; set; }

    public bool NoCheckLotRemains { get; set; }

    public Guid? DocumentId { get; set; }

    public long? IdTable { get; set; }

    public bool IsScanned { get; set; }

    public override bool AutoValidating
    {
      // Validation is always off: the getter returns false and the setter writes false whatever
      // value is given.
      get => false;
      set => base.AutoValidating = false;
    }

    private void OnKeyPress(object sender, KeyPressEventArgs e)
    {
      DateTime utcNow = DateTime.UtcNow;
      // Enter never counts as scanned. Any other key counts when it comes within 50 ms of the
      // previous key: keys 20 ms apart set true, keys 200 ms apart set false.
      IsScanned = e.KeyChar != '\r' && utcNow - _lastClick < _delay;
      _lastClick = utcNow;
    }

    private static bool GTINScanLanguageCorrectSysOption
    {
      get
      {
        // Double-checked locking: the unlocked check skips the lock once the value is cached, and
        // the locked check keeps two threads from both querying the database. The value is static,
        // so later changes to the option are not seen by this process.
        if (!ralraRexBarCodeGoodsSelectTextBox.GTINScanLanguageCorrectSysOptionHolder[0].HasValue)
        {
          bool lockTaken = false;
          try
          {
            Monitor.Enter(ralraRexBarCodeGoodsSelectTextBox.GTINScanLanguageCorrectSysOptionHolder, ref lockTaken);
            if (!ralraRexBarCodeGoodsSelectTextBox.GTINScanLanguageCorrectSysOptionHolder[0].HasValue)
              ralraRexBarCodeGoodsSelectTextBox.GTINScanLanguageCorrectSysOptionHolder[0] = new bool?(ralraRexBarCodeGoodsSelectTextBox.GetGTINScanLanguageCorrectSysOption());
          }
          finally
          {
            if (lockTaken)
              Monitor.Exit(ralraRexBarCodeGoodsSelectTextBox.GTINScanLanguageCorrectSysOptionHolder);
          }
        }
        return ralraRexBarCodeGoodsSelectTextBox.GTINScanLanguageCorrectSysOptionHolder[0].Value;
      }
    }

    private static bool GetGTINScanLanguageCorrectSysOption()
    {
      using (SqlConnection connection = new SqlConnection(new DataService_BL().ConnectionString))
      {
        using (SqlCommand sqlCommand = new SqlCommand("SELECT TOP 1 VALUE FROM SYS_OPTION WHERE CODE='GTIN_SCAN_LANGUAGE_CORRECT'", connection))
        {
          connection.Open();
          object o = sqlCommand.ExecuteScalar();
          // A missing row or a NULL value counts as off. Otherwise the trimmed, lower-cased value
          // must match one of three accepted strings.
          if (o == null || o == DBNull.Value)
            return false;
          string lower = o.ToString().Trim().ToLower();
          return lower == "1" || lower == "yes" || lower == "да";
        }
      }
    }

    /// <summary>
    /// Any text of 18 or more characters is treated as a marking code, so an ordinary 13-digit
    /// barcode takes the plain path.
    /// </summary>
    private static bool IsKiz(string s) => !string.IsNullOrWhiteSpace(s) && s.Length >= 18;

    private void BarCodeReceived(ScannerDataReceivedEventArgs e)
    {
      List<DataRowItem> goods;
      List<DataRowItem> lots;
      List<DataRowItem> services;
      string text;
      int quantity;
      GoodsFoundSource goodsFoundSource = this.SelectGoods(e.Bytes, out text, out goods, out lots, out services, out quantity);
      // KIZ_ERR means an error box has already been shown, so no event is raised. An Empty result
      // from a cancelled or failed lookup is still reported.
      if (goodsFoundSource == GoodsFoundSource.KIZ_ERR)
        return;
      this.OnGoodsChanged(goodsFoundSource, text, goods, lots, services, quantity);
    }

    private void OnGoodsChanged(
      GoodsFoundSource source,
      string text,
      List<DataRowItem> goods,
      List<DataRowItem> lots,
      List<DataRowItem> services,
      int quantity)
    {
      if (GoodsChanged == null)
        return;
      // A KIZ is flagged for adding only when the match came from KIZ and lot remains are not
      // checked.
      bool needKizAdding = source == GoodsFoundSource.KIZ && NoCheckLotRemains;
      GoodsChanged(this, new GoodsChangedEventArgs(source, text, goods, lots, services, quantity, needKizAdding));
    }

    /// <summary>
    /// Метод вызывает событие <see cref="E:ralraRex.Dictionary.Client.Controls.ralraRexBarCodeGoodsSelectTextBox.BeforeSelectGoods" />
    /// </summary>
    private GoodsFoundSource SelectGoods(
      byte[] bytes,
      out string text,
      out List<DataRowItem> goods,
      out List<DataRowItem> lots,
      out List<DataRowItem> services,
      out int quantity)
    {
      // Outputs default to empty lists and quantity 1, so every early return leaves them valid.
      goods = new List<DataRowItem>();
      lots = new List<DataRowItem>();
      services = new List<DataRowItem>();
      quantity = 1;
      text = Text;
      // kiz keeps the raw text and is replaced by the Base64 form once the text is recognized as a
      // marking code; every lookup receives it.
      string kiz = text;
      // In KIZ mode the box-barcode parser reduces the text before the emptiness check.
      if (SKValusIndicator.GetCurrentSkValus() == SKValus.KIZ)
        text = Kiz.Extensions.Parsers.KizParser.ParseBoxBarcode(text);
      if (string.IsNullOrEmpty(text))
        return GoodsFoundSource.Empty;
      if (IsKiz(text))
      {
        Kiz.Extensions.Markings.KizItem kizItem = new Kiz.Extensions.Markings.KizItem();
        // Raw scanner bytes take precedence. Typed text is used only when the event carries no
        // bytes, and it is corrected first when the system option is on.
        if (bytes != null)
        {
          kizItem.KIZ_BYTES = bytes;
        }
        else
        {
          kizItem.KIZ = GTINScanLanguageCorrectSysOption ? Kiz.Presentations.BasePresentations.GTINUtilsEx.KizCorrect(text) : text;
        }

        kiz = kizItem.GetKizBase64();

        // Only a valid code replaces the lookup text with its GTIN_SGTIN; an invalid one is looked
        // up as it stands.
        if (new Kiz.Extensions.Markings.CustomKizValidator(kizItem).IsValid())
          text = kizItem.GTIN_SGTIN;

        // Defective returned goods may still be scanned on the deduction and return forms; this
        // looks for the form exactly three parents up.
        bool markedReturn = Parent?.Parent?.Parent?.Name == "ActDeductionForm" || Parent?.Parent?.Parent?.Name == "ActReturnEdit";
        // Uses whichever text the validator left, and stops with KIZ_ERR before any handler or
        // lookup is reached.
        if (!markedReturn && DBTools.GetKizStatus(text) == DBTools.KizStatus.MarkedReturnsDefectiveGoods)
        {
          MessageBox.Show(
            @"Данный товар не является доброкачественным и должен быть возвращен поставщику либо уничтожен", @"Ошибка",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return GoodsFoundSource.KIZ_ERR;
        }

        // The database check runs only when enabled and when the code yields a non-blank
        // GTIN_SGTIN_SSCC; any message returned blocks the scan.
        if (KizSpecialValidation)
        {
          string sgtinSgtin = kizItem.GTIN_SGTIN_SSCC;
          if (!string.IsNullOrWhiteSpace(sgtinSgtin))
          {
            string err = CheckKiz(sgtinSgtin);
            if (!string.IsNullOrWhiteSpace(err))
            {
              MessageBox.Show(err, @"Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
              return GoodsFoundSource.KIZ_ERR;
            }
          }
        }
      }

      // A fresh args object is raised for each scan, so store, contractor and filter come only
      // from handlers. Without handlers both ids stay 0.
      SelectGoodsCancelEventArgs ce = new SelectGoodsCancelEventArgs();
      OnBeforeSelectGoods(ce);
      if (ce.Cancel)
        return GoodsFoundSource.Empty;
      // When nothing is found, a leading quantity is split off at the first space and the rest is
      // looked up again: "5 12345" gives quantity 5 and text "12345". A non-numeric or
      // non-positive count resets quantity to 1 and keeps the Empty result.
      GoodsFoundSource goodsFoundSource = FindGoodsByBarcode(ce, text, kiz, out goods, out lots, out services);
      if (goodsFoundSource == GoodsFoundSource.Empty)
      {
        string[] parts = text.Split(new char[1]
        {
          ' '
        }, 2);
        if (parts.Length != 2)
          return goodsFoundSource;
        if (!int.TryParse(parts[0], out quantity))
        {
          quantity = 1;
          return goodsFoundSource;
        }
        if (quantity <= 0)
        {
          quantity = 1;
          return goodsFoundSource;
        }
        text = parts[1];
        if (string.IsNullOrEmpty(text))
          return goodsFoundSource;
        goodsFoundSource = FindGoodsByBarcode(ce, text, kiz, out goods, out lots, out services);
      }

      return goodsFoundSource;
    }

    private GoodsFoundSource FindGoodsByBarcode(
      SelectGoodsCancelEventArgs ce,
      string text,
      string kiz,
      out List<DataRowItem> goods,
      out List<DataRowItem> lots,
      out List<DataRowItem> services)
    {
      // The contractor-type id comes from the first selected store type, or is null when there is
      // no filter or no selection.
      DataRowItem itemContr = ce?.StoreTypeFilter?.SelectedStoreTypes?.FirstOrDefault();
      Guid? idContrT = itemContr?.Guid;
      string result = goodsBL.FindGoodsByBarcode(ce.IdContractor, ce.IdStore, text, out goods, out lots, out services, ExcludeGoodsNotForSale, NoCheckLotRemains, idContrT, DocumentId, IdTable, kiz);
      GoodsFoundSource goodsFoundSource;
      try
      {
        // The business layer answers with an enum member name. Any string that does not parse,
        // including null, maps to Empty.
        goodsFoundSource = (GoodsFoundSource) Enum.Parse(typeof (GoodsFoundSource), result);
      }
      catch
      {
        goodsFoundSource = GoodsFoundSource.Empty;
      }
      return goodsFoundSource;
    }

    /// <summary>
    /// Метод вызывает событие <see cref="E:ralraRex.Dictionary.Client.Controls.ralraRexBarCodeGoodsSelectTextBox.BeforeSelectGoods" />
    /// </summary>
    /// <param name="ce">Экземпляр класса, представляющий возможность выбора найденного по штрих-коду товара, возможность задания условия, для которого товар должен быть найден</param>
    private void OnBeforeSelectGoods(SelectGoodsCancelEventArgs ce)
    {
      if (BeforeSelectGoods == null)
        return;
      BeforeSelectGoods(this, ce);
    }

    private static string CheckKiz(string gtinSgtin)
    {
      using (SqlConnection cn = new SqlConnection(new DataService_BL().ConnectionString))
      {
        using (SqlCommand sqlCommand = new SqlCommand("USP_KIZ_GTIN_SGTIN_CHECK", cn))
        {
          sqlCommand.CommandType = CommandType.StoredProcedure;
          sqlCommand.Parameters.AddWithValue("@GTIN_SGTIN", gtinSgtin);
          // @ERROR goes in as NULL and stays NULL when the procedure accepts the code. Any
          // returned text becomes the message shown to the user.
          SqlParameter parameter = sqlCommand.Parameters.Add("@ERROR", SqlDbType.NVarChar, 4000);
          parameter.Direction = ParameterDirection.InputOutput;
          parameter.Value = DBNull.Value;
          cn.Open();
          sqlCommand.ExecuteNonQuery();
          return parameter.Value != null && parameter.Value != DBNull.Value ? parameter.Value.ToString() : null;
        }
      }
    }
  }
}
