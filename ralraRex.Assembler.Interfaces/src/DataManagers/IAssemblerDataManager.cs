using System;
using System.Collections.Generic;
using ralraRex.Assembler.Interfaces.Enums;
using ralraRex.Assembler.Interfaces.Models;

namespace ralraRex.Assembler.Interfaces.DataManagers
{
    /// <summary>
    /// Данные сборки и контроля документов.
    /// </summary>
    public interface IAssemblerDataManager
    {
        IDocumentForAssembly GetAssembly(Guid assemblyId);
        IDocumentForAssembly GetDocument(Guid idDocument, AssemblyDocumentsType type);
        IEnumerable<IAssemblyDocumentItem> GetDocumentItems(Guid idDocument, AssemblyDocumentsType type);
        Guid GetIdEmployee(string barcode);
        bool TryAssemblyDocumentByPriority(Guid idEmployee, out IDocumentForAssembly document);
        IDocumentForAssembly AssemblyDocument(Guid idDocument, AssemblyDocumentsType type, Guid idEmployee);
        string GetReportName(int idMetaReport);
        string GetReportName(string idMetaReport);
        void ControlDocument(Guid idDocument, Guid idEmployee);
        void Cancel(Guid idDocument);
        IEnumerable<IAssemblyCheckKizLot> CheckKizLot(Guid idDocument, string barcode, int idTable);
        Guid NewDocumentItem(Guid document, Guid documentItem, Guid newLotFrom, AssemblyDocumentsType typeDocument);
        void NewKiz2DocumentItem(Guid documentItem, Guid idKizGlobal, Guid idLotGlobal, int idTable);
        void ClearKiz2EshopOrderItems(Guid eshopOrderId);
        void ClearKiz2DocumentItems(Guid interfirmMovingItemId);
    }
}
