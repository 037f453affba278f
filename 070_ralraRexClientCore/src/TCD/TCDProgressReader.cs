/*
 * Loads a list of T from data held on a handheld terminal. _GetXMLData picks the first terminal
 * that reports as connected, reads its XML documents, and writes and shows the error log. Each
 * Init overload then passes every document to a caller-supplied delegate, which builds a data
 * transfer object. A SqlLoader<T> turns that object into items, and all items are gathered into
 * one list. The overloads differ only in the arguments they pass to the delegate and in how they
 * report progress to the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using ralraRex.CommonEx.Controls;
using ralraRex.Client.Core.TCD_Gardelia;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Client.Core.TCD
{
    public class TCDProgressReader<T> where T : new()
    {
        public static List<T> Init(InitTcdLotData initTcdLotData)
        {
            var docList = _GetXMLData();
            var resultList = new List<T>();
            var loader = new SqlLoader<T>();
            // With no documents the method returns an empty list and shows no dialog.
            if (0 == docList.Count) return resultList;
            using (var pd = new ProgressDialog())
            {
                pd.Cursor = Cursors.WaitCursor;
                pd.Init("Идет процесс поиска партий...", true);
                pd.Minimum = 0;
                pd.Maximum = docList.Count;
                pd.Step = 1;
                pd.DoWork += delegate
                {
                    var currIndex = 0;
                    foreach (var doc in docList)
                    {
                        // Current is set to the index before each document is processed, so with
                        // Maximum 4 it steps through 0, 1, 2 and 3.
                        pd.Current = currIndex++;
                        var dataTransferObject = initTcdLotData.Invoke(doc);
                        var list = loader.GetList(dataTransferObject);
                        resultList.AddRange(list);
                    }
                };
                pd.ShowDialog();
            }
            return resultList;
        }

        private static List<XmlDocument> _GetXMLData()
        {
            var tcd = _GetConnectedTCDWrapper();
            XmlDocument errorLog;
            var docList = tcd.GetXmlData(out errorLog);
            // The error log is written and shown before the documents are returned, even when the
            // list is empty.
            TCDErrorLogger.WriteAndShowErrorLog(errorLog);
            return docList;
        }

        private static TCDWrapper _GetConnectedTCDWrapper()
        {
            // The Opticon terminal is tried first and the CipherLab terminal second. If neither
            // answers, an exception is thrown.
            var opticonTerminal = new TCDOpticonWrapper();
            if (opticonTerminal.IsConnected())
                return new TCDOpticonWrapper();

            var cipherLabTerminal = new TCDCipherLabWrapper();
            if (cipherLabTerminal.IsConnected())
                return cipherLabTerminal;

            throw new Exception(
                "Считывание данных невозможно. Не удалось обнаружить подключенные ТСД." +
                " Проверьте настройки ТСД и COM порта.");
        }

        /// <summary>
        /// Works like the first overload, but passes idStore and idStorePlace to the delegate for
        /// every document. Progress is reported as a percentage through the BackgroundWorker.
        /// </summary>
        public static List<T> Init(InitTcdLotDataEx initTcdLotData, long idStore, Guid idStorePlace)
        { 
            var docList = _GetXMLData();
            var resultList = new List<T>();
            var loader = new SqlLoader<T>();
            if (0 == docList.Count) return resultList;
            using (var bgView = new ProgressDialog())
            {
                bgView.Cursor = Cursors.WaitCursor;
                bgView.Init("Идет процесс поиска партий...", true);
                bgView.DoWork += (sender, e) =>
                {
                    var worker = sender as BackgroundWorker;
                    var currIndex = 0;
                    foreach (var doc in docList)
                    {
                        if (worker != null)
                            worker.ReportProgress(ProgressDialog.GetPercent(currIndex++, docList.Count));
                        var dataTransferObject = initTcdLotData.Invoke(doc, idStore, idStorePlace);
                        var list = loader.GetList(dataTransferObject);
                        resultList.AddRange(list);
                    }
                };
                bgView.ShowDialog();
            }

            return resultList;
        }
        /// <summary>
        /// Works like the overload above, but also passes the same errros list instance to the
        /// delegate for every document.
        /// </summary>
        public static List<T> Init(InitTcdLotDataExErrors initTcdLotData, long idStore, Guid idStorePlace, System.Collections.IList errros)
        {
            var docList = _GetXMLData();
            var resultList = new List<T>();
            var loader = new SqlLoader<T>();
            if (0 == docList.Count) return resultList;
            using (var bgView = new ProgressDialog())
            {
                bgView.Cursor = Cursors.WaitCursor;
                bgView.Init("Идет процесс поиска партий...", true);
                bgView.DoWork += (sender, e) =>
                {
                    var worker = sender as BackgroundWorker;
                    var currIndex = 0;
                    foreach (var doc in docList)
                    {
                        if (worker != null)
                            worker.ReportProgress(ProgressDialog.GetPercent(currIndex++, docList.Count));
                        var dataTransferObject = initTcdLotData.Invoke(doc, idStore, idStorePlace, errros);
                        var list = loader.GetList(dataTransferObject);
                        resultList.AddRange(list);
                    }
                };
                bgView.ShowDialog();
            }

            return resultList;
        }
    }
}
