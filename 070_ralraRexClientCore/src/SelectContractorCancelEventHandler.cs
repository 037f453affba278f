/*
 * Event handler signature carrying the sender and SelectContractorCancelEventArgs.
 */
namespace ralraRex.Client.Core
{
    public delegate void SelectContractorCancelEventHandler(object sender, SelectContractorCancelEventArgs e);
}
