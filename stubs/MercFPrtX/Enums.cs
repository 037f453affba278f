// Stand-in for the enumerations of MercFPrtX (Mercury fiscal-register COM driver) that the driver
// names. Only the members the driver names.
namespace MercFPrtX
{
    public enum TxMercEcrModel
    {
        emLightVersion_01f
    }

    public enum TxMercItemType
    {
        msContributions
    }

    public enum TxMercOperInfo
    {
        oiNone
    }

    public enum TxMercOperType
    {
        otCashIn,
        otCashOut,
        otReturn,
        otSale
    }

    public enum TxMercPayType
    {
        mptOther
    }

    public enum TxMercProtocol
    {
        mpATOL
    }
}
