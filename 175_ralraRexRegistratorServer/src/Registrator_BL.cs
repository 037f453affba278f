/*
 * Loads the disposal-registrator settings for a store and saves a batch of marks to the database
 * through stored procedures. LoadSettings passes the store id to a lookup procedure and maps the
 * returned rows into a typed list. StoreMarksToDb turns each mark into a MARK element under
 * XML/MARKS. It converts that LINQ document to an XmlDocument and hands it to
 * StoreMarksFromXmlToDbRequest, which sends the markup as one parameter to the save procedure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Server;
using static ralraRex.RegistratorWrapper.ReportForDocumentOut;
using System.Data.SqlClient;
using System.Data;

namespace ralraRex.Registrator.Server
{
	/// <summary>
	/// Методы обработки данных реестра КИЗ для Регистратора
	/// </summary>
	public class Registrator_BL
	{
		
		/// <summary>
		/// A store id of zero goes to the procedure as SQL NULL instead of 0.
		/// </summary>
		public static List<REGISTRATOR_OF_DISPOSAL> LoadSettings(long idStore)
		{
			var REGISTRATOR_OF_DISPOSALCollection =
				CustomDataService.ExecStoredProc("USP_FIND_REGISTRATOR_OF_DISPOSAL",
													new[]
                                                 {
                                                     CustomDataService.CreateSqlParameter(
                                                         "@ID_STORE", SqlDbType.BigInt,
                                                         (idStore == 0 ? DBNull.Value : (object)idStore))

                                                 })
					.AsCustomDataServiceReader<GenericCollectionDataLoader<REGISTRATOR_OF_DISPOSAL>>().Collection;

			return REGISTRATOR_OF_DISPOSALCollection;

		}

		public static void StoreMarksToDb(List<Mark> marks)
		{
			try
			{
				// Builds one MARK element per list entry, in list order. An empty list yields an
				// empty MARKS element, which is still sent to the database.
				var xXml = new XDocument(
							new XElement("XML",
								new XElement("MARKS",

											 from mark in marks
											 select
												 new XElement("MARK",
															new XElement("ID_KIZ_MARK_GLOBAL", mark.IdKizMarkGlobal),
					  										new XElement("ID_CHEQUE_ITEM_GLOBAL", mark.IdChequeItemGlobal),
															new XElement("ID_KIZ_GLOBAL", mark.IdKizGlobal),
															new XElement("ID_CASH_SESSION_GLOBAL", mark.IdCashSessionGlobal),
															new XElement("MARK_VALUE", mark.MarkValue),
															new XElement("FLC_ERROR", mark.FlcError),
															new XElement("DEVICE_ERROR", mark.DeviceError),
															new XElement("ONLINE_CHECK_ERROR", mark.OnlineCheckError),
															new XElement("LOCAL_CHECK_STATUS", mark.LocalCheckStatus),
															new XElement("ONLINE_CHECK_STATUS", mark.OnlineCheckStatus),
															new XElement("REGISTRATION_STATUS", mark.RegistrationStatus),
															new XElement("SALE_ALLOWED", mark.SaleAllowed),
															new XElement("STATE", mark.State),
															new XElement("ID_DOCUMENT_GLOBAL", mark.IdDocumentGlobal),
															new XElement("ID_DOCUMENT_ITEM_GLOBAL", mark.IdDocumentItemGlobal)
														 )
												)
									)
								);
				StoreMarksFromXmlToDbRequest(ToXmlDocument(xXml));

			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// Copies the LINQ tree into a DOM document by reading it node by node, because the save
		/// request takes an XmlDocument.
		/// </summary>
		private static XmlDocument ToXmlDocument(XDocument xDocument)
		{
			var xmlDocument = new XmlDocument();
			using (var xmlReader = xDocument.CreateReader())
			{
				xmlDocument.Load(xmlReader);
			}

			return xmlDocument;
		}

		/// <summary>
		/// Sends the whole markup as a single NText value and reads no rows back.
		/// </summary>
		public static void StoreMarksFromXmlToDbRequest(XmlDocument aXml)
		{
			CustomDataService.ExecStoredProc("USP_KIZ_MARKS_SAVE_FromXml",
														new[] {
                                                CustomDataService.CreateSqlParameter(
                                                    "@XML_DATA", SqlDbType.NText, aXml.InnerXml)
                                                }).AsNonQuery();
		}
	}
}
