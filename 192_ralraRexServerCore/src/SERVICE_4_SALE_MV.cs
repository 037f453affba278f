using System;
using System.Xml;

using ralraRex.MetaData.Core;

namespace ralraRex.Server.Core
{
	/// <summary>
	///  SERVICE_4_SALE_MV (Сервисные документы для продажи)
	/// </summary>
	[Serializable]
	public class SERVICE_4_SALE_MV 
	{
			
		#region ToXml
		/// <summary>
		/// Writes one child element per property under the given root, in a fixed order; the
		/// XmlDocument argument is never read here.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			// Element names match the property names, so renaming a property without changing its
			// string here changes the XML shape.
			Utils.AddNode(root, "ID_SERVICE_4_SALE", ID_SERVICE_4_SALE);
			Utils.AddNode(root, "IDENTITY_4_BARCODE", IDENTITY_4_BARCODE);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "PRICE_SAL", PRICE_SAL);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
			Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT);
			Utils.AddNode(root, "ID_DOCUMENT_ITEM", ID_DOCUMENT_ITEM);
			Utils.AddNode(root, "INTERNAL_BARCODE", INTERNAL_BARCODE);
			Utils.AddNode(root, "CRC", CRC);
			Utils.AddNode(root, "CAN_SALE", CAN_SALE);
		}
		#endregion


		#region Public Properties

		/// <summary>
		/// ID_SERVICE_4_SALE. Идентификатор
		/// </summary>
		[TableKeyField()]public Guid ID_SERVICE_4_SALE 
		{ 
			get { return id_service_4_sale; } 
			set { id_service_4_sale=value; }
		}
		/// <summary>
		/// IDENTITY_4_BARCODE. ID service_4_barcode
		/// </summary>
		[TableKeyField()]public Int64 IDENTITY_4_BARCODE 
		{ 
			get { return identity_4_barcode; } 
			set { identity_4_barcode=value; }
		}
		/// <summary>
		/// NAME. Наименование
		/// </summary>
		[TableKeyField()]public String NAME 
		{ 
			get { return name; } 
			set { name=value; }
		}
		/// <summary>
		/// PRICE_SAL. Отпускная цена
		/// </summary>
		[TableKeyField()]public Decimal PRICE_SAL 
		{ 
			get { return price_sal; } 
			set { price_sal=value; }
		}
		/// <summary>
		/// ID_CONTRACTOR. ID contractor
		/// </summary>
		[TableKeyField()]public Int64 ID_CONTRACTOR 
		{ 
			get { return id_contractor; } 
			set { id_contractor=value; }
		}
		/// <summary>
		/// DATE_DELETED. Дата удаления
		/// </summary>
		[TableKeyField()]public DateTime DATE_DELETED 
		{ 
			get { return date_deleted; } 
			set { date_deleted=value; }
		}
		/// <summary>
		/// ID_DOCUMENT. ID (документ, в котором объявлена(удалена) услуга)
		/// </summary>
		[TableKeyField()]public Guid ID_DOCUMENT 
		{ 
			get { return id_document; } 
			set { id_document=value; }
		}
		/// <summary>
		/// ID_DOCUMENT_ITEM. ID (строка документа, в котором объявлена(удалена) услуга)
		/// </summary>
		[TableKeyField()]public Guid ID_DOCUMENT_ITEM 
		{ 
			get { return id_document_item; } 
			set { id_document_item=value; }
		}
		/// <summary>
		/// INTERNAL_BARCODE. Внутренний штрих-код
		/// </summary>
		[TableKeyField()]public String INTERNAL_BARCODE 
		{ 
			get { return internal_barcode; } 
			set { internal_barcode=value; }
		}
		/// <summary>
		/// CRC. CRC
		/// </summary>
		[TableKeyField()]public Int32 CRC 
		{ 
			get { return crc; } 
			set { crc=value; }
		}
		/// <summary>
		/// CAN_SALE. Продажа разрешена
		/// </summary>
		[TableKeyField()]public Boolean CAN_SALE 
		{ 
			get { return can_sale; } 
			set { can_sale=value; }
		}

		#endregion
		/// <summary>
		/// Formats as barcode, name, then identifier in brackets; a null barcode or name shows as
		/// an empty string, because string.Format prints null arguments as empty.
		/// </summary>
		public override string ToString()
		{
			string str = string.Format("{0}: {1} ({2})", internal_barcode, name, id_service_4_sale);
			return str;
		}
				
		#region Private Fields

		private Guid id_service_4_sale; 
		private Int64 identity_4_barcode; 
		private String name; 
		private Decimal price_sal; 
		private Int64 id_contractor; 
		private DateTime date_deleted; 
		private Guid id_document; 
		private Guid id_document_item; 
		private String internal_barcode; 
		private Int32 crc; 
		/// <summary>
		/// Explicitly false so a new instance does not allow sale until CAN_SALE is set.
		/// </summary>
		private bool can_sale = false; 


		#endregion

	}
}
