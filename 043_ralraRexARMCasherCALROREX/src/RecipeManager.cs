/*
 * Patient lookup, recipe registration, confirmation and cancellation are exchanged with the
 * processing centre as XML files: requests go to the CALROREX_SEND_FILES access point and replies
 * are awaited through a scan dialog on CALROREX_GET_FILES. The usual order is GetPeoples, then
 * setting Recipe (or LoadDbRecipe), then RegisterRecipe, then ConfirmRecipe, and finally
 * SaveRecipe or CancelRecipe. The fields recipe, callbackRecipe, peoples and the generated file
 * names carry state between these calls. Recipe must be set before RegisterRecipe, and
 * callbackRecipe must be non-null before ConfirmRecipe or the parameterless CancelRecipe.
 */
using System;
using System.Collections.Generic;
using ralraRex.ARMCasher_CALROREX.BusinessLogic;
using System.Xml;
using ralraRex.ARMCasher_CALROREX.BusinessObjects;
using ralraRex.ARMCasher_CALROREX.Client;
using ralraRex.CommonEx.AccessPoint;
using ralraRex.CommonEx;
using System.Windows.Forms;

namespace ralraRex.ARMCasher_CALROREX
{
	public class RecipeManager
	{
		/// <summary>
		/// Recipe being dispensed; RegisterRecipe rebuilds its items and GetRecipeCallback clones
		/// it.
		/// </summary>
		private RECIPE recipe;
		private RECIPE callbackRecipe; //рецепт вернувшийся из фонда
		private PEOPLES peoples;
		/// <summary>
		/// Each file name is kept so later replies, deletions and cancellations refer to the same
		/// request file.
		/// </summary>
		private string fileNamePeoples;
		private string fileNameRecipe;
		private string fileNameRecipeConfirm;
		private readonly RECIPE_BL bl = new RECIPE_BL();
		private readonly long idCashRegister;
		private readonly ExportXml exporter = new ExportXml();
		private readonly RECIPE_BL recipeBl = new RECIPE_BL();

		public RecipeManager(long idCashRegister)
		{
			this.idCashRegister = idCashRegister;
		}

		public RECIPE Recipe
		{
			get { return recipe; }
			set { recipe = value; }
		}

		public PEOPLES Peoples
		{
			get { return peoples; }
		}

		public RECIPE CallbackRecipe
		{
			get { return callbackRecipe; }
			set { callbackRecipe = value; }
		}

		/// <summary>
		/// Nothing changes if the policy dialog is not confirmed; a cancelled wait or an ineligible
		/// patient ends in an exception.
		/// </summary>
		public void GetPeoples()
		{
			using (FrmPolicy frmPolicy = new FrmPolicy())
			{
				if (frmPolicy.ShowDialog() == DialogResult.OK)
				{
					// нас интересует не выбранная форма, это копия, нам нужен только тот
					// экземпляр, который уже есть в памяти (для ID_PATIENT), который возвращается формой
					peoples = frmPolicy.Peoples;

					// The stamp holds hours, minutes and seconds after the date, so two requests
					// from one register in the same second share a name.
					fileNamePeoples = String.Format("PPL_{0}_{1}.xml", DateTime.Now.ToString("dd.MM.yy.HH.mm.ss"), idCashRegister);
					// вышлем запрос
					exporter.SendPeoples("CALROREX_SEND_FILES", fileNamePeoples, peoples);
                    
					// дождемся ответа
					using (FrmScanIncomingFolder frm = new FrmScanIncomingFolder())
					{
						// The scan dialog gets the incoming access point and the request file
						// name.
						frm.Init("CALROREX_GET_FILES", fileNamePeoples);
						if (frm.ShowDialog() == DialogResult.OK)
						{
							XmlDocument doc = frm.CallbackFile;
							XmlNode xmlNode = doc.SelectSingleNode("//XML");
							peoples = exporter.GetPeopleCallback(xmlNode);
							// A reply with ID_PATIENT 0 marks the patient as ineligible; peoples
							// is cleared before throwing so no rejected patient stays selected.
							if (peoples.ID_PATIENT == 0)
							{
								peoples = null;
								throw new Exception("Данный застрахованный не имеет права на получение ЛС");
							}
						}
                        // если пользователь ткнул кнопку отмены, то необходимо удалить созданный файл запроса
                        else
                        {
                            // Removing the request file keeps a cancelled request from being
                            // picked up later.
                            exporter.DeleteCanceledPeoples("CALROREX_SEND_FILES", fileNamePeoples);
                            throw new Exception("Операция отменена ");
                        }
					}
				}
			}

		}

		/// <summary>
		/// Each detail gets the recipe's global ID and a fresh item GUID; GetRecipeCallback matches
		/// reply lines by that GUID.
		/// </summary>
		public void RegisterRecipe(List<RECIPE_ITEM> recipeDetailList)
		{
			bool callbackResult = false;
			recipe.Items.Clear();
			recipe.DOCUMENT_STATE = "R_SENT";
			foreach (var detail in recipeDetailList)
			{
				detail.ID_RECIPE_GLOBAL = recipe.ID_RECIPE_GLOBAL;
				detail.ID_RECIPE_ITEM_GLOBAL = Guid.NewGuid();
				recipe.Items.Add(detail);
			}

			recipe.DATE_SOLD = DateTime.Now;
			fileNameRecipe = String.Format("RECIPE_{0}_{1}.xml", DateTime.Now.ToString("dd.MM.yy.HH.mm.ss"), idCashRegister);
			recipe.FILE_NAME = fileNameRecipe;
			// вышлем рецепт в ПЦ
			exporter.SendRecipe("CALROREX_SEND_FILES", fileNameRecipe, recipe);

			// Up to three scan attempts, stopping at the first success; a sum-mismatch exception
			// from GetRecipeCallback leaves the loop at once.
			for (int i = 1; i <= 3 && !callbackResult; i++)
			{
				callbackResult = GetRecipeCallback();
			}
			if (!callbackResult)
			{
				// получить callback так и не удалось. Значит фонд до нас не достучался.
				// если файл рецепта еще не забран, удаляем его, иначе отменяем рецепт
				var ap = new ACCESS_POINT_BL(MultiServerBL.ServerConnectionString);
				var accessPoint = ap.Load("CALROREX_SEND_FILES", true);
				var apmanager = new AccessPointManager(accessPoint);
				// If the file is still in the outgoing folder it was never collected and deleting
				// it withdraws the request; otherwise a cancel is sent and the state becomes
				// R_CANCEL.
				if (apmanager.Exists(fileNameRecipe))
				{
					apmanager.Delete(fileNameRecipe);
				}
				else
				{
					CancelRecipe(recipe);
				}
				MessageBox.Show("НЕТ СВЯЗИ С ПЦ, отпуск по ДЛС невозможен");
			}
		}

		/// <summary>
		/// Returns false when the scan dialog is not confirmed; on success it copies the document
		/// number from the reply into callbackRecipe.
		/// </summary>
		private bool GetRecipeConfirm()
		{
			using (FrmScanIncomingFolder frm = new FrmScanIncomingFolder())
			{
				frm.Init("CALROREX_GET_FILES", fileNameRecipeConfirm);
				if (frm.ShowDialog() == DialogResult.OK)
				{
					XmlDocument doc = frm.CallbackFile;
					RecipeConfirm confirm = exporter.GetRecipeConfirm(doc.SelectSingleNode("//XML"));
					callbackRecipe.DOC_NUM = confirm.DocNum;
					return true;
				}
			}
			return false;
		}

		public bool GetRecipeCallback()
		{
			// Reset so a failed attempt leaves null, which SaveRecipe treats as nothing to save.
			callbackRecipe = null;
			using (FrmScanIncomingFolder frm = new FrmScanIncomingFolder())
			{
				frm.Init("CALROREX_GET_FILES", fileNameRecipe);
				if (frm.ShowDialog() == DialogResult.OK)
				{
					XmlDocument doc = frm.CallbackFile;
					XmlNode xmlNode = doc.SelectSingleNode("//XML");
					RECIPE callbackRegister = exporter.GetRecipeCallback(xmlNode);
					// The clone lets reply sums overwrite the copy while recipe keeps the sums
					// that were sent.
					callbackRecipe = (RECIPE)recipe.Clone();
					callbackRecipe.DOCUMENT_STATE = "R_OK";
					// Example: 10.00 + 80.00 + 10.03 against SUM_ALL 100.00 differs by 0.03 and
					// passes, while 100.06 throws; callbackRecipe is already assigned when this
					// throws.
					if (Math.Abs(callbackRegister.SUM_DISCONT_APT + callbackRegister.SUM_SK + callbackRegister.SUM_PAY - recipe.SUM_ALL) >
						0.05M)
						throw new Exception("Пробитие чека невозможно. Суммы отличаются более чем на 5 коп.");
					callbackRecipe.SUM_DISCONT_APT = callbackRegister.SUM_DISCONT_APT;
					// A negative payment is folded into SUM_SK: PAY -2.00 and SK 50.00 become PAY
					// 0 and SK 48.00, keeping the total.
					callbackRecipe.SUM_PAY = callbackRegister.SUM_PAY < 0 ? 0 : callbackRegister.SUM_PAY;
					callbackRecipe.SUM_SK = callbackRegister.SUM_PAY < 0 ? callbackRegister.SUM_SK + callbackRegister.SUM_PAY : callbackRegister.SUM_SK;
					callbackRecipe.REGNUMBER = callbackRegister.REGNUMBER;
					callbackRecipe.REMAIN_SUM = callbackRegister.REMAIN_SUM;
					// теперь пробежимся по деталям чтобы проставить скидки и доплаты
					foreach (var detail in callbackRecipe.Items)
					{
						// Items with no matching GUID in the reply keep their cloned sums and
						// discount.
						foreach (var item in callbackRegister.Items)
						{
							if (detail.ID_RECIPE_ITEM_GLOBAL == item.ID_RECIPE_ITEM_GLOBAL)
							{
								detail.SUM_PAY = item.SUM_PAY < 0 ? 0 : item.SUM_PAY;
								detail.SUM_SK = item.SUM_PAY < 0 ? item.SUM_SK + item.SUM_PAY : item.SUM_SK;
								detail.DISCOUNT = item.DISCOUNT;
								break;
							}
						}
					}
					return true;
				}
			}
			return false;
		}

		public void LoadDbRecipe(Guid idRecipeGlobal)
		{
			LoadDbRecipe(idRecipeGlobal, false);
		}

		/// <summary>
		/// If Load returns null, peoples and fileNameRecipe keep their previous values.
		/// </summary>
		public void LoadDbRecipe(Guid idRecipeGlobal, bool loadAsCallbackRecipe)
		{
			if (loadAsCallbackRecipe)
			{
				callbackRecipe = recipeBl.Load(idRecipeGlobal, false);
				if (callbackRecipe != null)
				{
					peoples = callbackRecipe.Peoples;
					// Restoring the file name lets a later CancelRecipe() send its cancel under
					// the original recipe file name.
					fileNameRecipe = callbackRecipe.FILE_NAME;
				}
			}
			else
			{
				recipe = recipeBl.Load(idRecipeGlobal, false);
				if (recipe != null)
				{
					peoples = recipe.Peoples;
					fileNameRecipe = recipe.FILE_NAME;
				}
			}
		}

		/// <summary>
		/// On success the recipe is saved and the message box result with the pressed key is
		/// returned; on failure the unsent confirmation file is removed and an exception is thrown.
		/// </summary>
		public Tuple<DialogResult, Tuple<Message, Keys>> ConfirmRecipe(string numberKassaCheck, Form parent)
		{
			bool callbackResult = false;
			callbackRecipe.NUMBER_KASSA_CHECK = numberKassaCheck;
			fileNameRecipeConfirm = String.Format("RecipeConfirm_{0}_{1}.xml", DateTime.Now.ToString("dd.MM.yy.mm.ss"), idCashRegister);
			exporter.SendRecipeConfirm("CALROREX_SEND_FILES", fileNameRecipeConfirm, callbackRecipe);
			for (int i = 1; i <= 3 && !callbackResult; i++)
			{
				callbackResult = GetRecipeConfirm();
			}
			if (callbackResult)
			{
				// Saved before the message, so DOC_NUM from the confirmation is stored.
				bl.Save(callbackRecipe);
				string message = String.IsNullOrWhiteSpace(callbackRecipe.DOC_NUM) ? "Сформирован рецепт без номера."
					: String.Format("Сформирован рецепт № {0}{1}Не забудьте пронумеровать бланк!", callbackRecipe.DOC_NUM, Environment.NewLine);
				return MessageBoxCustom.Show(message, parent);
			}
			// подтверждение от фонда так и не пришло - удаляем неотправленный файл подтверждения
			var ap = new ACCESS_POINT_BL(MultiServerBL.ServerConnectionString);
			var accessPoint = ap.Load("CALROREX_SEND_FILES", true);
			var apmanager = new AccessPointManager(accessPoint);
			// An existing file means the centre never collected the confirmation.
			if (apmanager.Exists(fileNameRecipeConfirm))
			{
				apmanager.Delete(fileNameRecipeConfirm);
			}
			MessageBox.Show("НЕТ СВЯЗИ С ПЦ, отпуск по ДЛС невозможен");
			throw new Exception("Нет связи с ПЦ"); // обработается в диалоге
		}

		/// <summary>
		/// The cancel file reuses fileNameRecipe, and the stored state is changed by the recipe's
		/// global ID.
		/// </summary>
		private void CancelRecipe(RECIPE recipe)
		{
			exporter.SendRecipeCancel("CALROREX_SEND_FILES", fileNameRecipe, recipe);
			bl.SetRecipeState(recipe.ID_RECIPE_GLOBAL, "R_CANCEL");
		}

		public void CancelRecipe()
		{
			CancelRecipe(callbackRecipe);
		}

		public void SaveRecipe()
		{
			if (callbackRecipe == null)
			{
				return;
			}
			// Called after the check is printed; the state moves from R_OK to R_PRINTED.
			callbackRecipe.DOCUMENT_STATE = "R_PRINTED";
			bl.Save(callbackRecipe);
		}
	}
}
