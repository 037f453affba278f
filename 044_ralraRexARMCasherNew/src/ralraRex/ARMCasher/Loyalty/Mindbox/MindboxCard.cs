using ralraRex.Loyalty;

namespace ralraRex.ARMCasher.Loyalty.Mindbox
{
    /// <summary>
    /// Карта программы лояльности Mindbox, предъявленная к чеку (при возврате — с оставшейся
    /// скидкой бонусами по непроданной части).
    /// </summary>
    public class MindboxCard : LoyaltyCard
    {
        public MindboxCard()
        {
            LoyaltyType = ralraRex.Loyalty.LoyaltyType.Mindbox;
        }
    }
}
