/*
 * Holds the record of one imported invoice file: its import row id, file name, linked invoice id,
 * document number and date, and a status stored as an int. The nested enum lists the statuses, and
 * Description turns each one into the display text that ToString returns.
 */
using System;

namespace ralraRex.Invoice.BusinessObjects {

	public class InvoiceImportStatus {

		public enum EStatus {
			/// <summary>
			/// Starting at 1 numbers the rest in order: Imported is 2, Cancel is 4 and
			/// AlreadyLoaded is 11.
			/// </summary>
			New=1,
			Imported,
			Error,
			Cancel,
			// States of a file on the import form and in the import task (137, 218); they follow
			// the stored ones so that those keep their numbers.
			NoInvoices,
			WaitingForImport,
			NotFoundGoods,
			Success,
			Warning,
			NotLoaded,
			AlreadyLoaded,

			// Синоним: загрузка завершена.
			Completed = Imported
		}

		public class  Description  {
			readonly string _description;
			readonly EStatus _status;
			public EStatus Status {
				get { return _status; }
				}
			/// <summary>
			/// The text is fixed once here, so Description(Completed) gives the same text as
			/// Imported.
			/// </summary>
			public Description(EStatus status) {
				_status = status;
				switch (status) {
					case EStatus.New:  _description = "Новый"; break;
					case EStatus.Imported: _description = "Импортирован"; break;
					case EStatus.Error: _description = "Ошибка"; break;
					case EStatus.Cancel: _description = "Отмена"; break;
					case EStatus.NoInvoices: _description = "Нет накладных"; break;
					case EStatus.WaitingForImport: _description = "Ожидает загрузки"; break;
					case EStatus.NotFoundGoods: _description = "Не сопоставлены товары"; break;
					case EStatus.Success: _description = "Успешно"; break;
					case EStatus.Warning: _description = "Предупреждение"; break;
					case EStatus.NotLoaded: _description = "Не загружен"; break;
					case EStatus.AlreadyLoaded: _description = "Уже загружен"; break;
					// Any value outside the named members, such as 0 from an unset status, throws here.
					default:
						throw new ArgumentOutOfRangeException("status");
				}
			}
			public override string  ToString() {
				return _description;
			}
		}
		 /// <summary>
		 /// All fields keep their defaults, so Status reads as 0, which is not a named member.
		 /// </summary>
		 public InvoiceImportStatus() {
		}

		protected DateTime? doc_date;
		protected long id_invoice_import;
		protected string doc_number;
		protected string file_name;
		protected int status;
		protected long id_invoice;

		public long IdInvoiceImport {
			get { return id_invoice_import;}
			set { id_invoice_import=value; }
			}

		public string FileName {
			get { return file_name;}
			set { file_name=value; }
			}

		public EStatus Status {
			// The cast does not check the range, so any stored int round-trips unchanged.
			get { return ((EStatus)status);}
			set { status=(int)value; }
			}

		public long IdInvoice {
			get { return id_invoice;}
			set { id_invoice=value; }
			}

		public string DocNumber {
			get { return doc_number;}
			set { doc_number=value; }
			}

		/// <summary>
		/// Null means the document has no date.
		/// </summary>
		public DateTime? DocDate {
			get { return doc_date;}
			set { doc_date=value; }
			}

	}
}
