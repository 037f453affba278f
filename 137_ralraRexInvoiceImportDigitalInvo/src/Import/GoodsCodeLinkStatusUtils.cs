/*
 * Maps each GoodsCodeLinkStatus to a fixed upper-case code string, throwing ArgumentException for
 * any value outside the four handled cases.
 */
using System;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
    public class GoodsCodeLinkStatusUtils{
    public static string GetDescription(GoodsCodeLinkStatus status)
	{
	    switch (status)	{
		    case GoodsCodeLinkStatus.AutoCreate:
			    return "AUTOCREATE";
		    case GoodsCodeLinkStatus.Create:
			    return "CREATE";
	        case GoodsCodeLinkStatus.OneTimeImport:
			    return "ONEIMPORT";
	        case GoodsCodeLinkStatus.Delete:
			    return "DELETE";
		    // An integer cast to the enum that matches no declared member lands here.
		    default:
			    throw new ArgumentException();
	    }
	}
    }
}
