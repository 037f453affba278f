/*
 * Resolves the ids carried by retail recipes into readable names and texts, using the lookup lists
 * deserialized alongside them. Newtonsoft.Json fills CountsFound, Recipes and the lookup lists
 * from their JSON keys. Response, which has no JsonProperty key, holds the service result whose
 * process descriptions InitData needs. InitData then walks each recipe and each of its issues,
 * copying names from the lists onto those objects and building search strings, sale summaries and
 * check messages. Lookups match on Id and take the first hit, and except for the patient name they
 * fill a field only while it is blank, so values already present are kept.
 */
using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.SyvoVexAPI.Common.Enums;
using ralraRex.SyvoVexAPI.Common.Responses;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class Addition
    {
        /// <summary>
        /// Taken as delivered in JSON; nothing in this class checks it against Recipes.
        /// </summary>
        [JsonProperty("countsFound")]
        public int CountsFound { get; set; }

        /// <summary>
        /// The recipes InitData enriches in place; when null, InitData only sets Initialized.
        /// </summary>
        [JsonProperty("recipes")]
        public List<RetailRecipe> Recipes { get; set; }

        /// <summary>
        /// Looked up by recipe.DocumentStateId; both Name and Code of the first match are copied
        /// onto the recipe.
        /// </summary>
        [JsonProperty("documentStateList")]
        public List<Identity> DocumentStateList { get; set; }

        /// <summary>
        /// Matched on People.Id against recipe.PeopleId to build the patient's short name.
        /// </summary>
        [JsonProperty("peopleList")]
        public List<People> PeopleList { get; set; }

        /// <summary>
        /// Matched on Id against recipe.DoctorId; supplies DoctorCode from PersonalCode and
        /// FioDoctorName from Name.
        /// </summary>
        [JsonProperty("doctorList")]
        public List<Doctor> DoctorList { get; set; }

        [JsonProperty("mkbList")]
        public List<Identity> MkbList { get; set; }

        /// <summary>
        /// Resolves issue.ProductId to issue.ProductName, and as a fallback each matching sale's
        /// ProductId.
        /// </summary>
        [JsonProperty("productList")]
        public List<Identity> ProductList { get; set; }

        /// <summary>
        /// Resolves issue.MnnId to MnnName, which becomes the search text for recipes that are not
        /// IsVk.
        /// </summary>
        [JsonProperty("mnnList")]
        public List<Identity> MnnList { get; set; }

        /// <summary>
        /// Resolves issue.TrnId to TrnName, the first part of the search text for IsVk recipes.
        /// </summary>
        [JsonProperty("trnList")]
        public List<Identity> TrnList { get; set; }

        /// <summary>
        /// Resolves issue.CureformId to CureFormName, the middle part of the search text for IsVk
        /// recipes.
        /// </summary>
        [JsonProperty("cureformList")]
        public List<Identity> CureformList { get; set; }

        /// <summary>
        /// Serves two lookups: recipe.LpuId to LpuName, and each sale's DrugstoreId to the name
        /// written after "Апт:" in SalesBefore.
        /// </summary>
        [JsonProperty("contractorList")]
        public List<Contractor> ContractorList { get; set; }

        //Ответ транспортного сервиса
        public SyvoVexApiResult Response { get; set; }

        /// <summary>
        /// Set to true at the end of InitData whether or not there were recipes; nothing here sets
        /// it back to false.
        /// </summary>
        public bool Initialized { get; set; }

        /// <summary>
        /// Enriches every recipe in one pass. Order inside an issue matters: names are resolved
        /// first because the search query and the sale lines read MnnName, TrnName, CureFormName
        /// and ProductName. Calling it again keeps blank-only fields at their first value but
        /// rebuilds the patient name and search queries, and rebuilds SalesBefore and messages when
        /// their inputs are present.
        /// </summary>
        public void InitData()
        {
            if (this.Recipes != null)
            {
                foreach (RetailRecipe recipe in this.Recipes)
                {

                    #region Обновляем ФИО для рецедептов

                    // A null or empty list skips the block and leaves FioPatientName as it is.
                    if (PeopleList != null && PeopleList.Count > 0)
                    {
                        if (recipe.PeopleId != null)
                        {
                            // People.Id is a plain long, so comparing it with the nullable
                            // PeopleId is a lifted comparison. List.Find returns the first match,
                            // so a duplicate id later in the list is never used.
                            var People = PeopleList.Find(p => p.Id == recipe.PeopleId);
                            if (People != null)
                            {
                                if (People.PeopleNameInfo != null)
                                {
                                    // Unlike the other lookups, this overwrites FioPatientName
                                    // even when it is already set. The format is the last name, a
                                    // space, then the initials, each followed by a dot with no
                                    // space between them. LastName "Lastname", firstName "Anna"
                                    // and middleName "Maria" give "Lastname A.M.". A blank middle
                                    // name gives "Lastname A.", and with both blank the result
                                    // ends in a trailing space.
                                    recipe.FioPatientName =
                                        string.Format(
                                            "{0} {1}{2}", People.PeopleNameInfo.LastName,
                                            !string.IsNullOrWhiteSpace(People.PeopleNameInfo.firstName)
                                                ? string.Format("{0}.", People.PeopleNameInfo.firstName.Substring(0, 1))
                                                : string.Empty,
                                            !string.IsNullOrWhiteSpace(People.PeopleNameInfo.middleName)
                                                ? string.Format("{0}.", People.PeopleNameInfo.middleName.Substring(0, 1))
                                                : string.Empty);
                                }
                            }
                        }
                    }
                    #endregion

                    #region Обновляем LPU для рецедептов

                    if (ContractorList != null && ContractorList.Count > 0)
                    {
                        // Fills LpuName only when it is blank; a contractor whose Id is null never
                        // matches.
                        if (recipe.LpuId != null && string.IsNullOrWhiteSpace(recipe.LpuName))
                        {
                            var lpu = ContractorList.Find(c => c.Id != null && c.Id.Value == recipe.LpuId.Value);
                            if (lpu != null)
                            {
                                recipe.LpuName = lpu.Name;
                            }
                        }
                    }

                    #endregion

                    #region Обновляем состояние рецепта для рецедептов

                    // DocumentStateId is a non-nullable int, so only the name is checked before
                    // lookup; the int is widened and compared with the state's long Id.
                    if (DocumentStateList != null && DocumentStateList.Count > 0 &&
                        string.IsNullOrWhiteSpace(recipe.DocumentStateName))
                    {
                        var DocumentState =
                            DocumentStateList.Find(
                                state => state.Id != null && state.Id.Value == recipe.DocumentStateId);
                        if (DocumentState != null)
                        {
                            // Name and Code are copied together from the same state.
                            recipe.DocumentStateName = DocumentState.Name;
                            recipe.DocumentStateCode = DocumentState.Code;
                        }
                    }

                    #endregion

                    #region Обновляем данные о докторе для рецедептов

                    if (DoctorList != null && DoctorList.Count > 0)
                    {
                        // The guard is DoctorCode, not FioDoctorName: a recipe that arrives with a
                        // code keeps whatever doctor name it already had.
                        if (recipe.DoctorId != null && string.IsNullOrWhiteSpace(recipe.DoctorCode))
                        {
                            var doctor =
                                DoctorList.Find(d => d.Id != null && d.Id.Value == recipe.DoctorId.Value);
                            if (doctor != null)
                            {
                                recipe.DoctorCode = doctor.PersonalCode;
                                recipe.FioDoctorName = doctor.Name;
                            }
                        }
                    }

                    #endregion

                    #region Разбираем позиции с рецепта

                    // Everything below runs per issue, so a recipe with null Issues gets no search
                    // strings, sale text or check messages.
                    if (recipe.Issues != null)
                    {
                        foreach (RetailRecipeIssue issue in recipe.Issues)
                        {
                            #region Sets MnnName

                            // The four lookups below fill MnnName, CureFormName, TrnName and
                            // ProductName only when they are blank, and they must run before the
                            // search query and sale lines that read them.
                            if (MnnList != null && MnnList.Count > 0)
                            {
                                if (issue.MnnId != null && string.IsNullOrWhiteSpace(issue.MnnName))
                                {
                                    var mnn = MnnList.Find(m => m.Id != null && m.Id.Value == issue.MnnId.Value);
                                    if (mnn != null)
                                    {
                                        issue.MnnName = mnn.Name;
                                    }
                                }
                            }

                            #endregion

                            #region Sets CureFormName

                            if (CureformList != null && CureformList.Count > 0)
                            {
                                if (issue.CureformId != null && string.IsNullOrWhiteSpace(issue.CureFormName))
                                {
                                    var cureform =
                                        CureformList.Find(cfn => cfn.Id != null && cfn.Id.Value == issue.CureformId.Value);
                                    if (cureform != null)
                                    {
                                        issue.CureFormName = cureform.Name;
                                    }
                                }
                            }

                            #endregion

                            #region Sets TradeName

                            if (TrnList != null && TrnList.Count > 0)
                            {
                                if (issue.TrnId != null && string.IsNullOrWhiteSpace(issue.TrnName))
                                {
                                    var trn =
                                        TrnList.Find(trn1 => trn1.Id != null && trn1.Id.Value == issue.TrnId.Value);
                                    if (trn != null)
                                    {
                                        issue.TrnName = trn.Name;
                                    }
                                }
                            }

                            #endregion

                            #region Sets ProductName

                            if (ProductList != null && ProductList.Count > 0)
                            {
                                if (issue.ProductId != null && string.IsNullOrWhiteSpace(issue.ProductName))
                                {
                                    var Product =
                                        ProductList.Find(p => p.Id != null && p.Id.Value == issue.ProductId.Value);
                                    if (Product != null)
                                    {
                                        issue.ProductName = Product.Name;
                                    }
                                }
                            }

                            #endregion

                            #region Настройка поиска для рецепта

                            // IsVk recipes search by TrnName, CureFormName and Dosage with no
                            // prefix. TrnName "Alpha", a blank CureFormName and Dosage "10 mg"
                            // give "Alpha 10 mg"; blank parts add no extra space.
                            if (recipe.IsVk)
                            {
                                var trnName = !string.IsNullOrWhiteSpace(issue.TrnName) ? issue.TrnName + " " : string.Empty;
                                var cureFormName = !string.IsNullOrWhiteSpace(issue.CureFormName)
                                                       ? issue.CureFormName + " "
                                                       : string.Empty;
                                var dosage = issue.Dosage;

                                issue.SearchQuery = trnName + cureFormName + dosage; //Search By TradeName
                                issue.PrefixSearchQuery = string.Empty;
                            }
                            else
                            {
                                // Formatting with "{0}" turns a null MnnName into an empty string.
                                issue.SearchQuery = string.Format("{0}", issue.MnnName); //Search By MnnName
                                issue.PrefixSearchQuery = "!";
                            }

                            #endregion

                            #region Считаем все продажи с рецепта

                            if (recipe.Sales != null)
                            {
                                // Sales are tied to an issue by ItemGuid. Released and SalesBefore
                                // change only when at least one sale matches; otherwise they keep
                                // their earlier values.
                                var sales = recipe.Sales.Where(s => s.ItemGuid == issue.ItemGuid);
                                if (sales != null && sales.Any())
                                {
                                    issue.Released = true;

                                    StringBuilder issueSalesBefore = new StringBuilder();
                                    foreach (var sale in sales)
                                    {
                                        #region Количество продаж

                                        // If the issue still has no ProductName, the first sale
                                        // whose ProductId resolves sets it, and later sales reuse
                                        // that name.
                                        if (sale.ProductId != null && string.IsNullOrWhiteSpace(issue.ProductName) && ProductList != null)
                                        {
                                            var Product =
                                                ProductList.Find(p => p.Id != null && p.Id.Value == sale.ProductId.Value);
                                            if (Product != null)
                                            {
                                                issue.ProductName = Product.Name;
                                            }
                                        }

                                        var productName = !string.IsNullOrWhiteSpace(issue.ProductName)
                                                                  ? issue.ProductName + " "
                                                                  : string.Empty;
                                        // Quantity is divided by Denominator and rounded to two
                                        // places, with a midpoint rounded to even by Math.Round on
                                        // decimal. 3 over 2 gives 1.5 and 1 over 3 gives 0.33. A
                                        // zero Denominator shows the raw Quantity instead of
                                        // dividing. The number is formatted with the current
                                        // culture.
                                        var quantityInPack = string.Format(
                                            "{0} уп.", sale.Denominator != 0
                                                        ? Math.Round((decimal)sale.Quantity / (decimal)sale.Denominator, 2)
                                                        : (decimal)sale.Quantity) + " ";


                                        #endregion

                                        #region Выполняет подготовку к выводу информации из аптеки, где производилась продажа препарата

                                        // Stays empty when the list is null or no contractor has
                                        // the sale's DrugstoreId, so the line then ends in "Апт: "
                                        // with no name.
                                        string contractor = string.Empty;

                                        if (ContractorList != null && ContractorList.Count > 0)
                                        {
                                            var member = ContractorList.Find(c => c.Id
                                                                               != null && c.Id.Value == sale.DrugstoreId);
                                            if (member != null)
                                            {
                                                contractor = member.Name;
                                            }
                                        }

                                        #endregion

                                        // Writes one line per sale: product name, pack amount and
                                        // pharmacy, as in "Alpha 1.5 уп. , Апт: Name". AppendLine
                                        // ends every line with a newline, the last one included.
                                        issueSalesBefore.AppendLine(
                                            productName + quantityInPack + string.Format(", Апт: {0}", contractor));
                                    }
                                    issue.SalesBefore = issueSalesBefore.ToString();
                                }
                            }

                            #endregion

                            #region Выводим информацию об ошибках

                            // This block sits inside the issue loop, so it runs once per issue and
                            // rebuilds the three messages each time from the same recipe checks;
                            // the result of the last issue stands.
                            if (recipe.Checks != null)
                            {
                                StringBuilder errProcDesc = new StringBuilder();
                                StringBuilder wrnProcDesc = new StringBuilder();
                                StringBuilder infProcDesc = new StringBuilder();
                                // Without Response or its ProcessDesc, the recipe's messages are
                                // left untouched.
                                if (Response != null && Response.ProcessDesc != null)
                                {
                                    // Only checks whose Proc equals the enum name of EProc.SALE
                                    // count; checks for other procedures are ignored.
                                    var saleChecks = recipe.Checks.Where(c => c.Proc == EProc.SALE.ToString());
                                    foreach (var check in saleChecks)
                                    {
                                        if (check.StatusIds != null)
                                        {
                                            foreach (long statusId in check.StatusIds)
                                            {
                                                // Each status id maps to the first description with
                                                // the same StatusId. Unknown ids add nothing, and a
                                                // repeated id adds its text again.
                                                var err = Response.ProcessDesc.Find(var => var.StatusId == statusId);
                                                if (err != null)
                                                {
                                                    // Type is compared with the enum names ERR, WRN and
                                                    // INF, and any other type is dropped. Each text
                                                    // becomes one line of the matching message.
                                                    if (err.Type == EErrorType.ERR.ToString())
                                                    {
                                                        errProcDesc.AppendLine(err.Text);
                                                    }
                                                    else if (err.Type == EErrorType.WRN.ToString())
                                                    {
                                                        wrnProcDesc.AppendLine(err.Text);
                                                    }
                                                    else if (err.Type == EErrorType.INF.ToString())
                                                    {
                                                        infProcDesc.AppendLine(err.Text);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    recipe.ErrorMessage = errProcDesc.ToString();
                                    recipe.WarningMessage = wrnProcDesc.ToString();
                                    recipe.InfoMessage = infProcDesc.ToString();
                                }
                            }

                            #endregion
                        }
                    }
                    #endregion
                }
            }

            // Reached even when Recipes is null, so Initialized means InitData ran, not that
            // anything was found.
            Initialized = true;
        }
    }
}
