/*
 * Carries one exported line of a supplier return act: the source invoice code and date, goods
 * code, quantity, price, price with VAT, VAT rate, and the numeric id of the owning act.
 * Properties only read and write their fields, with no checks or derived values. PRICE, PRICE_VAT
 * and VAT_RATE are stored independently, so any relation between them depends on whoever sets
 * them.
 */
using System;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.ActReturn.BusinessObjects
{
	public class ActReturnToContractorExportItem : BusinessObject
	{
		protected string invoice_mnemocode;
		protected DateTime invoice_date;
		protected decimal quantity;
		protected long goods_cod_code;
		protected decimal price;
		protected decimal price_vat;
		protected decimal vat_rate;
		protected long id_act_return_to_contractor;

		public ActReturnToContractorExportItem()
		{
		}

		public string INVOICE_MNEMOCODE
		{
			get { return invoice_mnemocode; }
			set { invoice_mnemocode = value; }
		}
		
		public DateTime INVOICE_DATE
		{
			get { return invoice_date; }
			set { invoice_date = value; }
		}			
				
		public decimal QUANTITY
		{
			get { return quantity; }
			set { quantity = value; }
		}
		
		public long GOODS_COD_CODE
		{
			get { return goods_cod_code; }
			set { goods_cod_code = value; }
		}
		
		public decimal PRICE
		{
			get { return price; }
			set { price = value; }
		}

		public decimal PRICE_VAT
		{
			get { return price_vat; }
			set { price_vat = value; }
		}

		public decimal VAT_RATE
		{
			get { return vat_rate; }
			set { vat_rate = value; }
		}
		
		/// <summary>
		/// Links the line to its act by the same numeric id as
		/// ActReturnToContractor.ID_ACT_RETURN_TO_CONTRACTOR.
		/// </summary>
		public long ID_ACT_RETURN_TO_CONTRACTOR
		{
			get { return id_act_return_to_contractor; }
			set { id_act_return_to_contractor = value; }
		}
		
	}
}
