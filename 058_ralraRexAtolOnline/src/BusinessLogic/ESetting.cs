/*
 * Selects which appSettings key Settings.Save writes. GroupCod writes the key "GroupCode", and All
 * matches no case, so saving it changes nothing.
 */
namespace ralraRex.AtolOnline.BusinessLogic
{
    public enum ESetting
    {
        All,
        Url,
        Login,
        Password,
        GroupCod,
        Token,
        PaymentAddress,
        EmailCompany,
        SnoCompany,
        InnCompany,
        IdUser,
        IdUserData,
        NumberCashRegister,
        SessionDate,
        IdCashSessionGlobal
    }
}
