/*
 * Chain stock search view: it raises SearchRequested, the presenter reads SearchText, then binds
 * results or shows an error.
 */
using System;
using System.Collections.Generic;

using ralraRex.ARMCommon;
using ralraRex.ChainStock;

namespace ralraRex.ARMCasherNew.Forms
{
    public interface IChainStockView : IBaseView
    {
        string SearchText { get; set; }

        event EventHandler SearchRequested;

        void BindSource(List<ChainStockItem> list);
        void ShowError(string error);
    }
}
