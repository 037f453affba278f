/*
 * Holds import settings, KIZ acceptance codes and invoice reader options.
 */
namespace ralraRex.Common.DigitalInvoice
{
	public struct ImportArgs
	{
		public string XmlSettingsPath;
		public string ImportProvider;
	}

	public enum KizAcceptionTypes
	{
		Undefined = -1,
		Direct = 0,
		Back = 1,
		Mdlp = 2
	}
}

namespace ralraRex.DigitalInvoice
{
	/// <summary>
	/// The values are powers of two, so options combine: 1 | 4 gives 5.
	/// </summary>
	[System.Flags]
	public enum EDigitalInvoiceReaderOptions
	{
		Empty = 0,
		NoCheckRecipientAndSupplier = 1,
		AllowNoRecipientCode = 2,
		AllowRecipientCodeEmpty = 4
	}
}
