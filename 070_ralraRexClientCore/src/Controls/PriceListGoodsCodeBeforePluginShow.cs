/*
 * Event handler signature taking a sender and PriceListGoodsCodeBeforePluginShowEventArgs.
 */
namespace ralraRex.Client.Core.Controls
{
    public delegate void PriceListGoodsCodeBeforePluginShowEventHandler(object sender, PriceListGoodsCodeBeforePluginShowEventArgs e);
}
