/*
 * Holds connection type name constants and goods information content types, each tagged with a
 * Description string.
 */
using System.ComponentModel;

namespace ralraRex.Common.Enumeration
{
	public static class ConnectionType
	{
		public const string USB = "USB";
		public const string TcpIp = "TCP/IP";
	}

	public enum EGoodsInformationContentType
	{
		/// <summary>
		/// Empty carries a null description, so a description lookup for it yields null.
		/// </summary>
		[Description(null)]
		Empty = 0,
		[Description("GICT_STRING")]
		gictString = 1,
		[Description("GICT_MS_WORD")]
		gictMsWord = 2,
		[Description("GICT_MS_EXCEL")]
		gictMsExcel = 3,
		[Description("GICT_IMAGE")]
		gictMsImage = 4,
		[Description("GICT_HTML")]
		gictHtml = 5,
		[Description("GICT_RTF")]
		gictRtf = 6,

		// Синонимы (с теми же описаниями: тип хранится описанием): картинка, простой текст.
		[Description("GICT_IMAGE")]
		gictPicture = gictMsImage,
		[Description("GICT_STRING")]
		PlainText = gictString,
		[Description("GICT_STRING")]
		TXT = gictString
	}
}
