/*
 * Records one task failure (time, message, details, document id and type, task name) and writes it
 * as child XML nodes. The constructors fill every field. When no time is given they take it from
 * DateTime.Now, and for an exception they take its Message and its full ToString text. ToXml is
 * what UPDATE_SERVER_BL calls to build the XML for its stored procedure.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.UpdateServer.Common.Logging {
	public class TASK_EXECUTION_ERROR {
		public TASK_EXECUTION_ERROR() {}

		public TASK_EXECUTION_ERROR(DateTime timestamp, string message, string details, Guid idDocument, int idDocumentType, string taskName) {
			TIMESTAMP = timestamp;
			MESSAGE = message;
			DETAILS = details;
			ID_DOCUMENT = idDocument;
			ID_DOCUMENT_TYPE = idDocumentType;
			TASK_NAME = taskName;
		}

		public TASK_EXECUTION_ERROR(string message, string details, Guid idDocument, int idDocumentType, string taskName)
			: this(DateTime.Now, message, details, idDocument, idDocumentType, taskName) {
		}

		/// <summary>
		/// exc is dereferenced while the chained call is being built, so a null exception throws
		/// NullReferenceException before any field is set.
		/// </summary>
		public TASK_EXECUTION_ERROR(DateTime timestamp, Exception exc, Guid idDocument, int idDocumentType, string taskName)
			: this(timestamp, exc.Message, exc.ToString(), idDocument, idDocumentType, taskName) {
		}

		public TASK_EXECUTION_ERROR(Exception exc, Guid idDocument, int idDocumentType, string taskName)
			: this(DateTime.Now, exc, idDocument, idDocumentType, taskName) {
		}

		[DataProperty, XmlProperty]
		public DateTime TIMESTAMP { get; set; }

		[DataProperty, XmlProperty]
		public string MESSAGE { get; set; }

		[DataProperty, XmlProperty]
		public string DETAILS { get; set; }

		[DataProperty, XmlProperty]
		public Guid? ID_DOCUMENT { get; set; }

		[DataProperty, XmlProperty]
		public int? ID_DOCUMENT_TYPE { get; set; }

		[DataProperty, XmlProperty]
		public string TASK_NAME { get; set; }

		/// <summary>
		/// TIMESTAMP is always written; every other node is left out when its value is null.
		/// ID_DOCUMENT_TYPE is written only together with ID_DOCUMENT, so a type without a document
		/// id is dropped.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root) {
			Utils.AddNode(root, "TIMESTAMP", TIMESTAMP);
			if (MESSAGE != null) {
				Utils.AddNode(root, "MESSAGE", MESSAGE);
			}
			if (DETAILS != null) {
				Utils.AddNode(root, "DETAILS", DETAILS);
			}
			if (ID_DOCUMENT != null) {
				Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT.Value);
				if (ID_DOCUMENT_TYPE != null) {
					Utils.AddNode(root, "ID_DOCUMENT_TYPE", (long)ID_DOCUMENT_TYPE.Value);
				}
			}
			if (TASK_NAME != null) {
				Utils.AddNode(root, "TASK_NAME", TASK_NAME);
			}
		}
	}
}
