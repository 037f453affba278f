/*
 * Holds connection, identity, timing and printing settings for a QR terminal service, serialized
 * under the type name Value with each property as an element of its own name.
 */
using System.Xml.Serialization;
using System;

namespace ralraRex.BusinessObjects
{
	/// <summary>
	/// Класс для работы со Сбербанком
	/// </summary>
    [XmlType("Value")]
	public class TerminalSberQRSettings
	{
		/// <summary>
		/// Strings start empty rather than null, except UriReserve, which the constructor does not
		/// set. Timeouts start at 180 and 30 seconds, with a 10 second check interval.
		/// </summary>
		public TerminalSberQRSettings()
		{
			Enabled = false; 
			Uri = string.Empty; 
			MemberId = string.Empty; 
			MerchantId = string.Empty; 
			TerminalId = string.Empty; 
			QRId = string.Empty; 
			CommonTimeoutSeconds = 180; 
			OperationTimeoutSeconds = 30; 
			CheckIntervalSeconds = 10;
			ShowProgressLog = false;
			PrintCloseDayCheque = true;
			Login = string.Empty;
			Password = string.Empty;
			PrintQRtoKKM = false;
			
		}

		public bool Enabled { get; set; } 
		public string Uri { get; set; } 
		public string MemberId { get; set; } 
		public string TerminalId { get; set; } 
		public string MerchantId { get; set; } 
		public string QRId { get; set; } 
		public Int32 CommonTimeoutSeconds { get; set; } 
		public Int32 OperationTimeoutSeconds { get; set; } 
		public Int32 CheckIntervalSeconds { get; set; } 
		public Boolean PrintCloseDayCheque { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public string UriReserve { get; set; }
		
		public Boolean ShowProgressLog { get; set; }

		public bool PrintQRtoKKM { get; set; }
	}
}
