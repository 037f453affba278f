/*
 * Loads outgoing invoices from one XML file into the database, one INVOICE_OUT element at a time.
 * StoreInvoiceOutToDb reads the file, wraps each element together with the file's base name into a
 * small document, and passes it to StoreInvoiceOutFromXmlToDb. That method runs a stored procedure
 * and maps the first row of its result into a RunStoreInvoiceOutResult. The outcome for each
 * element feeds counters and warning and error lists held on the instance. Refusal XML returned by
 * the procedure is saved to a Refusals folder beside the source file. Each call to
 * StoreInvoiceOutToDb resets that state, so ReportToString, HasError and HasErrorTimeOut describe
 * only the most recent file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace ralraRex.UpdateServer.Tasks.LoadInvoiceOutTask
{
  /// <summary>
  /// Pairs an invoice's global id with a message and is used for both the warning list and the
  /// error list.
  /// </summary>
  internal class XmlLoadErrorList
	{
    public readonly string IdInvoiceOutGlobal;
    public readonly string Text;	  

    public XmlLoadErrorList(string aIdInvoiceOutGlobal, string aText)
	  {
	    IdInvoiceOutGlobal = aIdInvoiceOutGlobal;
      Text = aText;
	  }
	}

  /// <summary>
  /// Holds the values read from the first row of the stored procedure's result. Inserted drives the
  /// saved and not-saved counters, and RefuseXml, when not empty, is written out as a file.
  /// </summary>
  internal class RunStoreInvoiceOutResult
  {
    public int Inserted { get; set; }

    public bool IsRefuse { get; set; }
    public string DocNum { get; set; }
    public string NumZ { get; set; }
    public string FileName { get; set; }
    public string RefuseXml { get; set; }

    public string ErrorMessage { get; set; }
    public string WarningMessage { get; set; }  
  }

  public class LoadInvoiceOutFromXmlFile
  {
    private string mFileName;
    private XmlDocument mXml;

    /// <summary>
    /// Per-file counters for elements seen, saved, refused, returned with zero rows, failed, and
    /// failed by SQL timeout. A timeout is also counted in mInvoiceOutError.
    /// </summary>
    private int mInvoiceOutInXml = 0;
    private int mInvoiceOutInserted = 0;
    private int mInvoiceOutRefused = 0;
    private int mInvoiceOutMissing = 0;
    private int mInvoiceOutError = 0;
    private int mInvoiceOutErrorTimeOut = 0;
    private readonly List<XmlLoadErrorList> mXmlLoadErrorList=new List<XmlLoadErrorList>();
    private readonly List<XmlLoadErrorList> mXmlLoadWarningList=new List<XmlLoadErrorList>();

    private readonly bool _createTypalRouteRound;

    public LoadInvoiceOutFromXmlFile(bool createTypalRouteRound)
    {
      _createTypalRouteRound = createTypalRouteRound;
      Init();
    }

    private void Init()
    {
      mXml = null;
      mFileName = null;
      mInvoiceOutInXml = 0;
      mInvoiceOutInserted = 0;
      mInvoiceOutRefused = 0;
      mInvoiceOutMissing = 0;
      mInvoiceOutError = 0;
      mInvoiceOutErrorTimeOut = 0;
      mXmlLoadWarningList.Clear();
      mXmlLoadErrorList.Clear();
    }

    private string FileName
    {
      get
      {
        return mFileName;
      }
      set
      {
        // Setting the name clears all counters and lists, so results from different files never
        // mix.
        Init();
        mFileName = value;
      }
    }

    public bool HasError
    {
      get
      {
        return mInvoiceOutError > 0;
      }
    }

    /// <summary>
    /// True when at least one invoice failed with SQL error number -2, the SqlClient timeout code.
    /// </summary>
    public bool HasErrorTimeOut
    {
      get
      {
        return mInvoiceOutErrorTimeOut > 0;
      }
    }

    private XmlDocument ReadBodyOfXmlFile(string aPathFileName)
    {
      if (!File.Exists(aPathFileName))
      {
        throw new Exception(String.Format("Не найден файл: {0}", aPathFileName));
      }
      XmlDocument Result = new XmlDocument();
      // With no resolver, DTDs or external entities referenced by the file are not fetched while
      // it loads.
      Result.XmlResolver = null;
      Result.Load(aPathFileName);
      return Result;
    }

    private void WriteRefuseToFile(string aRefusalsPath, RunStoreInvoiceOutResult aInvoiceOutResult)
    {
      // Nothing is written when the procedure returned no refusal XML.
      if (String.IsNullOrEmpty(aInvoiceOutResult.RefuseXml))
      {
        return;
      }

      if (!Directory.Exists(aRefusalsPath))
      {
        Directory.CreateDirectory(aRefusalsPath);
      }

      if (!Directory.Exists(aRefusalsPath))
      {
        throw new Exception(String.Format("Не удалось создать папку ({0}) для сохранения данных неудовлетворенного спроса.", aRefusalsPath));
      }

      // The name is built from the procedure's FILE_NAME and NUMZ columns, which may contain
      // characters not allowed in file names. Save overwrites an existing file with the same name.
      var refuseFileName = ReplaceInvalidFileNameChars(String.Format("Refuse_{0}({1}).xml", aInvoiceOutResult.FileName, aInvoiceOutResult.NumZ));
      var pathFileName = Path.Combine(aRefusalsPath, refuseFileName);

      // Because the string is parsed, malformed refusal XML throws here, and the caller counts it
      // as an error for this invoice.
      var xDocument = XDocument.Parse(aInvoiceOutResult.RefuseXml);
      xDocument.Save(pathFileName);
    }

    private string ReplaceInvalidFileNameChars(string path)
    {
      char[] invalids = Path.GetInvalidFileNameChars();
      int index = path.IndexOfAny(invalids);

      // Each pass replaces every occurrence of one invalid character with '_', and the loop ends
      // once none is left. For example, "Refuse_A(1/2).xml" becomes "Refuse_A(1_2).xml".
      while (index >= 0)
      {
        var invalidChar = path[index];
        path = path.Replace(invalidChar, '_');
        index = path.IndexOfAny(invalids);
      }

      return path;
    }

    public void StoreInvoiceOutToDb(string aFileName)
    {
      Init();
      FileName = aFileName;
      mXml = ReadBodyOfXmlFile(FileName);
      String IdInvoiceOutGlobal = "";
      // Only INVOICE_OUT elements directly under the root XML element are processed, so a file
      // with none leaves all counters at zero.
      XmlNodeList InvoiceOutNodes = mXml.SelectNodes("XML/INVOICE_OUT");
      if (InvoiceOutNodes != null)
      {
        foreach (XmlNode InvoiceOutNode in InvoiceOutNodes)
        {
          // Each invoice is handled in its own try, so one failure is recorded and the loop goes
          // on with the next element.
          try
          {
            mInvoiceOutInXml++;
            IdInvoiceOutGlobal = Utils.GetString(InvoiceOutNode, "ID_INVOICE_OUT_GLOBAL");
            XmlDocument xml = new XmlDocument();
            // Builds <XML><INVOICE_OUT>…</INVOICE_OUT><FILE_NAME>…</FILE_NAME></XML>, so the
            // procedure receives the invoice's content plus the source file name without its
            // extension.
            XmlNode xmlNodeDocument = Utils.AddNode(xml, "XML");
            XmlNode xmlNodeInvoiceOut = Utils.AddNode(xmlNodeDocument, "INVOICE_OUT");
            Utils.AddNode(xmlNodeDocument, "FILE_NAME", Path.GetFileNameWithoutExtension(FileName));

            xmlNodeInvoiceOut.InnerXml = InvoiceOutNode.InnerXml;
            var invoiceOutResult = StoreInvoiceOutFromXmlToDb(xml);

            // A negative count raises neither counter, which makes ReportToString show Warning
            // instead of OK.
            if(invoiceOutResult.Inserted > 0)
              mInvoiceOutInserted++;
            else if(invoiceOutResult.Inserted == 0)
              mInvoiceOutMissing++;

            if(invoiceOutResult.IsRefuse)
              mInvoiceOutRefused++;

            if(!String.IsNullOrEmpty(invoiceOutResult.WarningMessage))
              mXmlLoadWarningList.Add(new XmlLoadErrorList(IdInvoiceOutGlobal, invoiceOutResult.WarningMessage));

            if(!String.IsNullOrEmpty(invoiceOutResult.ErrorMessage))
            {
              mInvoiceOutError++;
              mXmlLoadErrorList.Add(new XmlLoadErrorList(IdInvoiceOutGlobal, invoiceOutResult.ErrorMessage));
            }

            // The refusal is written after the counters are updated, so a failure here leaves the
            // invoice counted by its result and also counted as an error.
            var refusalsPath = Path.Combine(Path.GetDirectoryName(FileName), "Refusals");
            WriteRefuseToFile(refusalsPath, invoiceOutResult);
          }
          catch (SqlException sqlException)
          {
            mInvoiceOutError++;
            // SqlClient reports a command timeout as error number -2. Such invoices count both as
            // errors and as timeouts.
            if (sqlException.Number == -2)
            {
              mInvoiceOutErrorTimeOut++;
            }              
            mXmlLoadErrorList.Add(new XmlLoadErrorList(IdInvoiceOutGlobal, sqlException.Message));
          }
          catch (Exception exception)
          {
            mInvoiceOutError++;
            mXmlLoadErrorList.Add(new XmlLoadErrorList(IdInvoiceOutGlobal, exception.Message));
          }
        }
      }
    }

    private RunStoreInvoiceOutResult StoreInvoiceOutFromXmlToDb(XmlDocument aXml)
    {
      RunStoreInvoiceOutResult Result=new RunStoreInvoiceOutResult();
      using (var db = new CustomDataService())
      {
        using (SqlCommand cmd = new SqlCommand("USP_INVOICE_OUT_SAVE_FromXml"))
        {
          cmd.CommandTimeout = 1800; // время ожидания выполнения команды равное 30 мин.
          cmd.CommandType = CommandType.StoredProcedure;
          // The whole wrapped document is sent as a single string parameter.
          cmd.Parameters.AddWithValue("@XML_DATA", aXml.InnerXml);
          cmd.Parameters.AddWithValue("@CREATE_TYPAL_ROUTE_ROUND", _createTypalRouteRound);

          db.OpenConnection();
          using (DataSet ds = db.ExecuteDataSet(cmd))
          {
            // Only the first row of the first result table is read. An empty result throws, and
            // the caller records that as an error for the invoice.
            Result.Inserted = Utils.GetInt(ds.Tables[0].Rows[0]["ROWCOUNT_INSERTED"]);
            Result.ErrorMessage = Utils.GetString(ds.Tables[0].Rows[0]["ERROR_MESSAGE"]);
            Result.WarningMessage = Utils.GetString(ds.Tables[0].Rows[0]["WARNING_MESSAGE"]);
            Result.IsRefuse = Utils.GetBool(ds.Tables[0].Rows[0]["IsRefuse"]);
            Result.DocNum = Utils.GetString(ds.Tables[0].Rows[0]["DOC_NUM"]);
            Result.NumZ = Utils.GetString(ds.Tables[0].Rows[0]["NUMZ"]);
            Result.FileName = Utils.GetString(ds.Tables[0].Rows[0]["FILE_NAME"]);
            Result.RefuseXml = Utils.GetString(ds.Tables[0].Rows[0]["REFUSE_XML"]);

          }
        }
      }
      return Result;
    }

    public string ReportToString()
    {
      StringBuilder Result = new StringBuilder();
      // The status prefix is Error if any invoice failed. Otherwise it is OK when every element
      // was either saved or returned zero, and Warning if not. For example, 3 elements with 2
      // saved and 1 returning -1 give 3 != 2 + 0, so the status is Warning.
      if (mInvoiceOutError > 0)
      {
        Result.Append("Error   ");
      }
      else
      {
        Result.Append(mInvoiceOutInXml == mInvoiceOutInserted + mInvoiceOutMissing ? "OK      " : "Warning ");
      }

      Result.Append(String.Format("Загружен файл: {0} ( Заказов: Получено: {1} / Сохранено: {2} / Не сохранено: {3} / Отказов: {4} /  Ошибок: {5} из них TimeOut: {6})", 
                                  FileName, 
                                  mInvoiceOutInXml, 
                                  mInvoiceOutInserted, 
                                  mInvoiceOutMissing, 
                                  mInvoiceOutRefused, 
                                  mInvoiceOutError,
                                  mInvoiceOutErrorTimeOut));
      // Warnings are listed before errors, each on its own tab-indented line with the invoice's
      // global id.
      foreach (XmlLoadErrorList WarningInfo in mXmlLoadWarningList)
      {
        Result.Append(String.Format("\n\tРасходная Накладная: {0} - Предупреждение: {1}", WarningInfo.IdInvoiceOutGlobal, WarningInfo.Text));
      }
      foreach (XmlLoadErrorList ErrorInfo in mXmlLoadErrorList)
      {
        Result.Append(String.Format("\n\tРасходная Накладная: {0} - Ошибка: {1}", ErrorInfo.IdInvoiceOutGlobal, ErrorInfo.Text));        
      }
      return Result.ToString();
    }
  }
}
