/*
 * Imports a price-register file in two phases. First a fresh loader parses the whole file into one
 * REESTR_PRICE_FILE, then its items go to the server-side business object in packages of
 * packageSize. What IReestrPriceFile.ReadLine reports decides each line's role: header lines fill
 * the file object and each body line becomes a new item. Progress reaches the form as Action
 * objects through its signalHandler: Started, then Executing and Success per saved package, then
 * Stopped, or Error if anything throws. Abort only sets a flag that Start polls between items and
 * around each save.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

using ralraRex.MetaData.Server;
using ralraRex.MetaData.Core;

using ralraRex.ImportReestrPrice.BusinessObjects;
using ralraRex.ImportReestrPrice.Server;

namespace ralraRex.ImportReestrPrice.Client
{
    /// <summary>
    /// Тип действия
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Sent once parsing is done, carrying the total number of parsed items.
        /// </summary>
        Started,
        /// <summary>
        /// Sent after each package is saved, carrying that package's item count.
        /// </summary>
        Executing,
        /// <summary>
        /// Sent when Start finishes, whether every package was saved or an abort ended the loop.
        /// </summary>
        Stopped,
        /// <summary>
        /// Sent with the exception message when anything in Start throws; Stopped is not sent in
        /// that case.
        /// </summary>
        Error,
        /// <summary>
        /// Sent after each save, carrying the message the server returned.
        /// </summary>
        Success
    }

    public delegate void Signal(Action action);

    /// <summary>
    /// Start calls New for a fresh loader and Load to open the file, then calls AssignReestrPrice
    /// for each header line and AssignPriceListItem for each body line.
    /// </summary>
    public interface IReestrPriceLoader
    {
        void AssignReestrPrice(IReestrPriceFile file, REESTR_PRICE_FILE item);

        void AssignPriceListItem(IReestrPriceFile file, REESTR_PRICE_ITEM item);

        IReestrPriceFile Load(string fileName);

        IReestrPriceLoader New();

        string Filter { get; }
    }

    /// <summary>
    /// Положение записи в файле импорта
    /// </summary>
    public enum LineLocation
    {
        Header,
        Body
    }

    /// <summary>
    /// Start loops while HasMoreData is true, and each ReadLine result decides which loader Assign
    /// method receives this same file object next.
    /// </summary>
    public interface IReestrPriceFile
    {
        bool HasMoreData();

        LineLocation ReadLine();
    }

    public class ReestrPriceWorker
    {
        private long idContractor;

        private string fileName;

        private ReestrPriceImportForm form;

        /// <summary>
        /// Set by Abort and read only by ProcessingAbort; Start never resets it, so once set it
        /// stays set for later Start calls on this worker.
        /// </summary>
        private bool abortRequested;

        private IReestrPriceLoader loader;

        private REESTR_PRICE_FILE editItem;

        /// <summary>
        /// Размер пакета
        /// </summary>
        public int packageSize = 3;

        /// <summary>
        /// Форма импорта
        /// </summary>
        public ReestrPriceImportForm Form
        {
            set { form = value; }
            get { return form; }
        }

        /// <summary>
        /// ИД поставщика
        /// </summary>
        public long IdContractor
        {
            set { idContractor = value; }
            get { return idContractor; }
        }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName
        {
            set { fileName = value; }
            get { return fileName; }
        }

        /// <summary>
        /// Загрузчик
        /// </summary>
        public IReestrPriceLoader Loader
        {
            set { loader = value; }
            get { return loader; }
        }

        public void Abort()
        {
            abortRequested = true;
        }

        public void Start()
        {
            try
            {
                // A new REESTR_PRICE_FILE per run collects the header values and every parsed
                // item.
                editItem = new REESTR_PRICE_FILE();

                // Получение загрузчика
                IReestrPriceLoader new_loader = loader.New();
                IReestrPriceFile file = new_loader.Load(fileName);

                while (file.HasMoreData())
                {
                    LineLocation result = file.ReadLine();

                    switch (result)
                    {
                        case LineLocation.Header:
                            new_loader.AssignReestrPrice(file, editItem);
                            break;
                        case LineLocation.Body:
                            REESTR_PRICE_ITEM item = new REESTR_PRICE_ITEM();
                            new_loader.AssignPriceListItem(file, item);

                            editItem.Items.Add(item);
                            break;
                        default:
                            break;
                    }
                }


                // The whole file is parsed before this point, so nothing is saved if parsing
                // fails, and the reported count is final.
                form.Invoke(form.signalHandler, new Action(ActionType.Started, editItem.Items.Count));

                List<REESTR_PRICE_ITEM> package = new List<REESTR_PRICE_ITEM>(packageSize);

                int count = 0;
                foreach (REESTR_PRICE_ITEM item in editItem.Items)
                {
                    // When Abort has been called, the pending package is cleared, so items
                    // collected but not yet saved are dropped and the final leftover save finds
                    // nothing.
                    if (ProcessingAbort(package, ref count))
                        break;

                    // заполняем пакет
                    if (count == packageSize)
                    {
                        // The package is full. With packageSize 3 and seven items, items four and
                        // seven each trigger a save of the three items before them, and item seven
                        // is then saved alone after the loop.
                        if (ProcessingAbort(package, ref count))
                            break;

                        // ExecuteSaveAction resets count to 0, so the current item starts the next
                        // package.
                        ExecuteSaveAction(package, ref count);

                        if (ProcessingAbort(package, ref count))
                            break;

                        package.Add(item);
                        count++;
                        continue;
                    }

                    if (ProcessingAbort(package, ref count))
                        break;

                    package.Add(item);
                    count++;
                }

                // если еще остались элементы в пакете
                if (package.Count > 0)
                {
                    // Items remain here only when the loop ran to the end; one more check still
                    // drops them if Abort arrived in the meantime.
                    if (!ProcessingAbort(package, ref count))
                        ExecuteSaveAction(package, ref count);
                }

                // Also sent after an abort, so the form receives Stopped in both cases.
                form.Invoke(form.signalHandler, new Action(ActionType.Stopped));
            }
            catch (Exception ex)
            {
                // Packages saved before the failure stay saved, because each Save is a separate
                // server call.
                form.Invoke(form.signalHandler, new Action(ActionType.Error, ex.Message));
            }
        }

        /// <summary>
        /// Empties the package and counter and returns true when Abort has been called; every
        /// caller then breaks out of the loop.
        /// </summary>
        private bool ProcessingAbort(List<REESTR_PRICE_ITEM> package, ref int counter)
        {
            if (abortRequested)
            {
                package.Clear();
                counter = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Save runs before either signal, so Executing and Success only follow a completed save. A
        /// thrown error skips both signals and reaches Start's catch with the package still filled.
        /// </summary>
        private void ExecuteSaveAction(List<REESTR_PRICE_ITEM> package, ref int counter)
        {
            String result_msg = reestrPriceFileBl.Save(package, idContractor);

            form.Invoke(form.signalHandler, new Action(ActionType.Executing, package.Count));

            form.Invoke(form.signalHandler, new Action(ActionType.Success, result_msg));

            package.Clear();
            counter = 0;
        }

        /// <summary>
        /// One business object per worker, reused for every package.
        /// </summary>
        private Server.REESTR_PRICE_FILE_BL reestrPriceFileBl = new REESTR_PRICE_FILE_BL();
    }
}
