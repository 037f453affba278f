/*
 * Handler delegates in sender-and-arguments form for unchecking the IsKiz flag, showing discount
 * cards and text filtering.
 */
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew.View
{
	public delegate void UncheckIsKizFlagEventHandler(object sender, UncheckIsKizFlagEvent e);
	public delegate void ShowDiscountCardsRequestEventHandler(object sender, ShowDiscountCardsRequestEventArgs e);
	public delegate void TextFilterEventHandler(object sender, TextFilterEventArgs e);
}
