/*
 * Adapts one INVOICE to the supplier data check, pricing and state-contract interfaces, so the
 * checks can read the invoice header through those interfaces. Almost every member reads a field
 * of the wrapped invoice on each access. The line total is summed from the items. The lot winner
 * id is loaded through GosContractBl and cached in a field. Members the invoice has no value for
 * throw NotSupportedException, so callers must not read them for this source.
 */
using System;
using System.Linq;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Server;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Pricing.Compilation;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.Invoice.Client
{
	public class InvoiceSupplierDataCheckEnvironment : ISupplierDataCheckEnvironmentDocumentDetails, ISupplierDataCheckEnvironment, IHasPricingEnvironment, IGosContractDocInfo
	{
		private readonly INVOICE _invoice;
		/// <summary>
		/// Zero means not yet loaded; a missing contract, or one whose winner id is 0, leaves it at
		/// 0 and causes a fresh load on the next read.
		/// </summary>
		private long idContractorLotWinner = 0;

		public InvoiceSupplierDataCheckEnvironment(INVOICE invoice)
		{
			// Checked here because every member dereferences _invoice and would otherwise fail
			// later with a NullReferenceException.
			if (invoice == null)
			{
				throw new ArgumentNullException("invoice");
			}

			_invoice = invoice;
		}

		#region ISupplierDataCheckEnvironment

		/// <summary>
		/// Окружение для ценообразования.
		/// Используется в механизмах фоновой проверки данных.
		/// </summary>
		public IPricingEnvironment PricingEnvironment
		{
			// The invoice object itself serves as the pricing environment.
			get { return _invoice; }
		}

		public SupplierDataCheckSource Source
		{
			get { return SupplierDataCheckSource.Invoice; }
		}

		public string StoreType
		{
			get { return _invoice.STORE_TYPE; }
		}

		public long IdStore
		{
			get { return _invoice.ID_STORE; }
		}

		public long IdStoreIn
		{
			// Returns the same ID_STORE as IdStore, since the invoice holds a single store id.
			get { return _invoice.ID_STORE; }
		}

		public long IdStoreOut
		{
			get
			{
				throw new NotSupportedException(
					"InvoiceSupplierDataCheckEnvironment doesn't support IdStoreOut property");
			}
		}

		public long IdSupplier
		{
			get { return _invoice.ID_CONTRACTOR_SUPPLIER; }
		}

		#endregion

		#region ISupplierDataCheckEnvironmentDocumentDetails

		public string DocumentNumber
		{
			get { return _invoice.INCOMING_NUMBER; }
		}

		public DateTime DocumentDate
		{
			get { return _invoice.INCOMING_DATE; }
		}

		public Guid IdInvoiceGlobal
		{
			get { return _invoice.ID_INVOICE_GLOBAL; }
		}

		public long IdContractor
		{
			get { return _invoice.ID_CONTRACTOR; }
		}

		public decimal TotalSumWithVat
		{
			// Recomputed on each read from retail prices with VAT rather than supplier prices:
			// items at 100 × 2 and 50 × 1 give 250, and an invoice with no items gives 0.
			get { return _invoice.Items.Sum(item => item.RETAIL_PRICE_VAT * item.QUANTITY); }
		}

		public DateTime OriginalDocumentDate
		{
			// Same value as DocumentDate, because both read INCOMING_DATE.
			get { return _invoice.INCOMING_DATE; }
		}

		public Guid IdGosContract
		{
			get { return _invoice.ID_GOS_CONTRACT; }
		}

		public Guid IdContract
		{
			get { return _invoice.ID_CONTRACTS_GLOBAL; }
		}

		public decimal SupplierSumWithVat
		{
			get { throw new NotSupportedException("InvoiceSupplierDataCheckEnvironment doesn't support SupplierSumWithVat property"); }
		}

		public decimal SupplierSumVat
		{
			get { throw new NotSupportedException("InvoiceSupplierDataCheckEnvironment doesn't support SupplierSumVat property"); }
		}

		public string KizCode
		{
			get { return _invoice.KIZ_CODE; }
		}

		public string KizCodeSup
		{
			get { return _invoice.KIZ_CODE_SUP; }
		}

		public short? KizAcceptionType
		{
			get { return _invoice.KIZ_ACCEPTION_TYPE; }
		}

		public object Tag
		{
			get
			{
				throw new NotSupportedException(
					"InvoiceSupplierDataCheckEnvironment doesn't support Tag property");
			}
		}

		public bool IsAgentContract
		{
			get
			{
				return _invoice.IS_AGENT_CONTRACT;
			}
		}

		#endregion

		#region IGosContractDocInfo

		long IGosContractDocInfo.IdContractorLotWinner
		{
			get
			{
				//Участник закупки - Победитель
				if (idContractorLotWinner == 0)
				{
					var bl = new GosContractBl();
					GOS_CONTRACT gosContract = bl.Load(_invoice.ID_GOS_CONTRACT, false);
					if (gosContract != null)
						idContractorLotWinner = gosContract.ID_CONTRACTOR_LOT_WINNER;
				}
				return idContractorLotWinner;
			}
		}
		#endregion
	}
}
