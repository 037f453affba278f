/*
 * Defines a task that loads outgoing-invoice XML files from a configured folder, together with its
 * settings object. The settings hold the folder, a file mask and a flag, persist them as XML child
 * nodes, and create the task. Execute lists the matching files in the folder itself and loads each
 * one through a single reused LoadInvoiceOutFromXmlFile. It then moves the file to an archive
 * subfolder chosen by the load outcome, appends the report to a log file in the same folder, and
 * raises Progress. A file that failed with a SQL timeout stays in place for a later run.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using ralraRex.MetaData.Core;

// ReSharper disable once CheckNamespace
namespace ralraRex.UpdateServer.Tasks.LoadInvoiceOutTask
{
  [Serializable]
	public class LoadInvoiceOutTaskSettings : BaseTaskSettings, ITaskSettings
	{
    String mPathOfDataFile;
    String mDataFileMask;

    /// <summary>
    /// These defaults apply until ReadXml replaces them with the stored values.
    /// </summary>
    public LoadInvoiceOutTaskSettings()
    {
      mPathOfDataFile = @"c:\InvoiceOutXml_Gardelia\";
      mDataFileMask = @"Order_*.Xml";
    }

    public ITask CreateTask()
    {
      return new LoadInvoiceOutTask(this);
    }

    public string DisplayName
    {
      get { return "Загрузка Расходных накладных"; }
    }

    public ITaskSettingsEditor Editor
    {
      get { return new LoadInvoiceOutSettingsEditor(); }
    }

    public void ReadXml(XmlNode root)
    {
      mPathOfDataFile = Utils.GetString(root, "PathOfDataFile");
      mDataFileMask = Utils.GetString(root, "DataFileMask");

      // Falls back to false when the node is absent, so settings without it still load.
      CreateTypalRouteRound = Utils.GetBool(root, "CreateTypalRouteRound", false);
    }

    public void WriteXml(XmlNode root)
    {
      // A null root writes nothing.
      if (root != null)
      {
        Utils.AddNode(root, "PathOfDataFile", mPathOfDataFile);
        Utils.AddNode(root, "DataFileMask", mDataFileMask);

        Utils.AddNode(root, "CreateTypalRouteRound", CreateTypalRouteRound);
      }
    }

		public bool TaskSettingsNeedSave
		{
			get { return false; }
		}

    public string Description
    {
      get { return String.Empty; }
    }

    public string PathOfDataFile
    {
      get { return mPathOfDataFile; }
      set {mPathOfDataFile = value;}
    }

    public string DataFileMask
    {
      get { return mDataFileMask; }
      set { mDataFileMask = value; }
    }

    public bool CreateTypalRouteRound { get; set; }
  }

  public class LoadInvoiceOutTask : ITask
  {
    private readonly LoadInvoiceOutTaskSettings mLoadInvoiceOutTaskSettings;

    public LoadInvoiceOutTask(LoadInvoiceOutTaskSettings loadInvoiceOutTaskSettings)
    {
      mLoadInvoiceOutTaskSettings = loadInvoiceOutTaskSettings;
    }


    public void Dispose()
    {
    }

    /// <summary>
    /// Исполнение задачи
    /// </summary>
    public void Execute()
    {
      // A missing folder or no matching files ends the run silently, without a log entry.
      if (!Directory.Exists(mLoadInvoiceOutTaskSettings.PathOfDataFile))
      {
        // Если нет данных о каталоге из которого грузим
        // просто выходим
        return;
      }
      string[] FileNameArr = Directory.GetFiles(mLoadInvoiceOutTaskSettings.PathOfDataFile, mLoadInvoiceOutTaskSettings.DataFileMask, SearchOption.TopDirectoryOnly);
      if (FileNameArr.Length <= 0)
      {
        // Если нет файлов для загрузки
        // просто выходим
        return;
      }
      // One loader serves all files. StoreInvoiceOutToDb resets its counters for each file, so
      // each report covers only one file.
      var loadInvoiceOutFile = new LoadInvoiceOutFromXmlFile(mLoadInvoiceOutTaskSettings.CreateTypalRouteRound);
      foreach (string fileName in FileNameArr)
      {
        try
        {
          // A listed file that is already gone by this point is skipped without logging.
          if (File.Exists(fileName))
          {
            var tempMessage = String.Format("Загрузка файла: {0}", fileName);
            OnProgress(new TaskProgressEventArgs(tempMessage));
            loadInvoiceOutFile.StoreInvoiceOutToDb(fileName);
            // Archiving happens before the report is written and uses the loader's HasError and
            // HasErrorTimeOut for this file.
            StoreFileToArchive(fileName, loadInvoiceOutFile);
            String LogMessage = loadInvoiceOutFile.ReportToString();
            WriteToLog(LogMessage);
            OnProgress(new TaskProgressEventArgs(LogMessage));
          }
        }
        catch (Exception ex)
        {
          // Exceptions that reach here are file-level, such as unreadable XML or an archiving
          // failure. The file is moved to Archive\WithError, since no timeout flag is passed.
          StoreFileToArchiveWithError(fileName);
          var tempMessage = String.Format("Error   При загрузке файла ({0}) возникло исключение:{1}", fileName, ex.Message);
          WriteToLog(tempMessage);
          OnProgress(new TaskProgressEventArgs(tempMessage));
        }
      }
    }

    private void StoreFileToArchiveWithError(String aPathFileName)
    {
      StoreFileToArchive(aPathFileName, true, false);
    }

    private void StoreFileToArchive(String aPathFileName, LoadInvoiceOutFromXmlFile aXmlLoadInfo)
    {
      StoreFileToArchive(aPathFileName, aXmlLoadInfo.HasError, aXmlLoadInfo.HasErrorTimeOut);
    }
    /// <summary>
    /// Moves a processed file into Archive\ or Archive\WithError\ below its own folder by copying
    /// it and then deleting the source.
    /// </summary>
    private void StoreFileToArchive(String aPathFileName, bool aHasError, bool aHasErrorTimeOut)
    {
      if (aPathFileName == null)
      {
        return;
      }
      if (aHasErrorTimeOut) // Файлы загруженные с ошибкой Timeout оставляем в загрузочной папке
      {
        return;
      }
      String PathOfFile = Path.GetDirectoryName(aPathFileName);
      String FileName = Path.GetFileName(aPathFileName);
      if (String.IsNullOrEmpty(PathOfFile))
      {
        return;
      }
      if (String.IsNullOrEmpty(FileName))
      {
        return;
      }
      // Path.Combine keeps the trailing separator, so CreateDirectory creates both levels of
      // Archive\WithError\ when needed.
      String ArchivePath = Path.Combine(PathOfFile, aHasError ? @"Archive\WithError\" : @"Archive\");
      if (!Directory.Exists(ArchivePath))
      {
        Directory.CreateDirectory(ArchivePath);
      }
      String ArchiveFileName = Path.Combine(ArchivePath, FileName);
      // An archived file with the same name is kept as it was; the new file is archived under a
      // name with a time stamp added.
      if (File.Exists(ArchiveFileName))
      {
        ArchiveFileName = Path.Combine(ArchivePath, Path.GetFileNameWithoutExtension(FileName) + DateTime.Now.ToString("_yyyyMMddHHmmssfff") + Path.GetExtension(FileName));
      }
      if (!File.Exists(ArchiveFileName))
      {
        File.Copy(aPathFileName, ArchiveFileName);
      }
      // The source is deleted only when a copy exists in the archive, so if no copy was made the
      // file stays to be loaded again.
      if (File.Exists(ArchiveFileName))
      {
        File.Delete(aPathFileName);
      }
    }

    private void WriteToLog(string aMessage, params object[] args)
    {
      // The log lives in the data folder. Its name does not match the default Order_*.Xml mask, so
      // it is not picked up as input.
      var logFileName = Path.Combine(mLoadInvoiceOutTaskSettings.PathOfDataFile, "InvoiceOut_#Report.LOG");
      // Appends to the file using the Windows-1251 Cyrillic code page.
      using (var sw = new StreamWriter(logFileName, true, Encoding.GetEncoding(1251)))
      {
        // String.Format is applied only when args are supplied. The calls here pass none, so
        // braces in messages are written as they are.
        sw.WriteLine("[{0:dd.MM.yyyy HH:mm:ss}] {1}", DateTime.Now, args != null && args.Length > 0 ? String.Format(aMessage, args) : aMessage);
      }
    }

    public event Action<TaskProgressEventArgs> Progress;

    /// <summary>
    /// Событие прогресса выполнения задачи
    /// </summary>
    private void OnProgress(TaskProgressEventArgs e)
    {
      // Raised only when a handler is attached.
      if (Progress != null)
      {
        Progress(e);
      }
    }
  }
}
