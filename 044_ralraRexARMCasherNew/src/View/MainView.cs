/*
 * Handler delegates for the main view's requests and notifications. They cover recipes,
 * promotions, internet orders, Loto, faulty cheques, cheque items, banners, refresh and lot
 * searching. Each follows the sender-plus-arguments form, with the two exceptions noted below.
 */
using System.Runtime.Caching;
using System.Windows.Forms;

using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew.Controls;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Forms.AP;
using ralraRex.ARMCommon;
using ralraRex.ARMCommon.Log;
using ralraRex.ARMUtils;
using ralraRex.InternetOrder.BusinessObjects;

namespace ralraRex.ARMCasherNew.View
{
    public delegate void RecipeRequestEventHandler(object sender, RecipeRequestEventArgs e);
    public delegate void PromotionChequeItemSelectedEventHandler(object sender, PromotionChequeItemSelectedEventArgs e);
    public delegate void ShowInternetOrdersRequestEventHandler(object sender, ShowInternetOrdersRequestEvent e);
    public delegate void ShowLotoRequestEventHandler(object sender, ShowLotoRequestEventArgs e);
    public delegate void FaultyChequeListRequestEventHandler(object sender, FaultyChequeListRequestEventArgs e);
    public delegate void GetChequeItemListEventHandler(object sender, GetChequeItemListEventArgs e);
    /// <summary>
    /// Takes only the sender, with no event arguments.
    /// </summary>
    public delegate void InitializeFormEventHandler(object sender);
    public delegate void DeleteChequeItemRequestEventHandler(object sender, DeleteChequeItemRequestEventArgs e);
    public delegate void AddChequeItemEventHandler(object sender, AddChequeItemEventArgs e);
    public delegate void RefreshMainViewEventHandler(object sender, RefreshMainViewEventArgs e);
    public delegate void BannerClickedEventHandler(object sender, BannerClickedEventArgs e);
    public delegate void BannerPromotionClickedEventHandler(object sender, BannerPromotionClickedEventArgs e);
    /// <summary>
    /// The only delegate here with a return value: the handler returns the replacement CHEQUE_ITEM.
    /// With several subscribers, the caller receives only the last one's result.
    /// </summary>
    public delegate CHEQUE_ITEM ChequeItemReplacmentEventHandler(object sender, ChequeItemReplacementEventArgs e);
    public delegate void LotSearchingEventHandler(object sender, LotSearchingEventArgs e);
}
