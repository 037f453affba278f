/*
 * Synchronous SOAP proxy for the replication web service, built on SoapHttpClientProtocol. Each
 * method packs its arguments into an object array in declared order and calls Invoke with the
 * operation name. For operations with a result, it casts the first element of the returned array.
 * Invoke blocks until the reply arrives or Timeout expires, and raises a SoapException when the
 * server returns a fault.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace WrClientLib.localhost
{
	/// <summary>
	/// SOAP client of the replication web service RepService.asmx (document/literal, the service's
	/// default namespace). Url must be set to the service's address before the first call; the
	/// connection settings (Credentials, Proxy, Timeout, cookies, compression) are those of
	/// SoapHttpClientProtocol.
	/// </summary>
	[DesignerCategory("code")]
	[WebServiceBinding(Name = "RepServiceSoap", Namespace = ServiceNamespace)]
	public class RepService : SoapHttpClientProtocol, IRepService
	{
		/// <summary>
		/// This value is the XML namespace of every request and response, and the prefix of each
		/// SOAPAction, which is this value plus the operation name.
		/// </summary>
		internal const string ServiceNamespace = "http://tempuri.org/";

		/// <summary>
		/// In the wrapped literal style the request body is one element named after the operation,
		/// with each parameter as a child element in the order of the object array.
		/// </summary>
		[SoapDocumentMethod(ServiceNamespace + "LogError", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void LogError(string globalCode, [System.Xml.Serialization.XmlElement(DataType = "base64Binary")] byte[] packedData)
		{
			// The byte array is sent as base64 text, as the XmlElement attribute on the parameter
			// requires.
			Invoke("LogError", new object[] { globalCode, packedData });
		}

		[SoapDocumentMethod(ServiceNamespace + "CreateSession", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElement(DataType = "base64Binary")]
		public byte[] CreateSession(UserInfo user)
		{
			// The single result comes back as element 0; a null from the service stays null after
			// the cast.
			object[] results = Invoke("CreateSession", new object[] { user });
			return (byte[])results[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "WriteLog", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void WriteLog(Guid sessionId, Guid tableId, string message)
		{
			Invoke("WriteLog", new object[] { sessionId, tableId, message });
		}

		[SoapDocumentMethod(ServiceNamespace + "DropTempTables", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void DropTempTables(Guid sessionId)
		{
			Invoke("DropTempTables", new object[] { sessionId });
		}

		[SoapDocumentMethod(ServiceNamespace + "ExportData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public DataInfo ExportData(Guid sessionId, Guid tableId, long lastRv)
		{
			// The DataInfo reply is deserialized from the response element before the cast; lastRv
			// is sent as an XML long.
			object[] results = Invoke("ExportData", new object[] { sessionId, tableId, lastRv });
			return (DataInfo)results[0];
		}

		[SoapDocumentMethod(ServiceNamespace + "SaveLastRv", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void SaveLastRv(Guid sessionId, Guid tableId, long lastRv)
		{
			Invoke("SaveLastRv", new object[] { sessionId, tableId, lastRv });
		}

		[SoapDocumentMethod(ServiceNamespace + "ImportData", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public void ImportData(Guid sessionId, Guid tableId, [System.Xml.Serialization.XmlElement(DataType = "base64Binary")] byte[] bytes)
		{
			Invoke("ImportData", new object[] { sessionId, tableId, bytes });
		}
	}
}
