/*
 * Holds one retail recipe as read from JSON and exposes it through IERecipe. Properties with
 * JsonProperty keys come from the service. The others are display fields that Addition.InitData
 * fills from its lookup lists, such as LpuName, DocumentStateName, DoctorCode, patient and doctor
 * names and the three messages. Several read-only properties format values for display, some
 * through SyvoVexInterfacesUtils. InitData joins the issues, sales and checks lists: sales to
 * issues by ItemGuid, and checks to sale processing by Proc.
 */
using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.SyvoVex.Interfaces;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.SyvoVex.Interfaces.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ralraRex.SyvoVexAPI.Common.Entities
{
    public class RetailRecipe : IERecipe
    {

        /// <summary>
        /// Recipes of this service are benefit prescriptions (their states are the supply states
        /// ACPT, PARTIAL_PROVIDED, PROVIDED) and come from the Evvavo web API.
        /// </summary>
        public RetailRecipe()
        {
            // Set in the constructor, so an instance created by the deserializer already has both
            // values; the setters can still change them.
            this.RecipeType = ERecipeType.FINAL;
            this.RecipeSource = ERecipeSource.LIS;
        }

        public string PrescribingGuid { get; set; }

        public string PrescribingId { get; set; }

        public string PrescribingType { get; set; }

        [JsonProperty("recipeGuid")]
        public string RecipeGuid { get; set; }

        [JsonProperty("seria")]
        public string Seria { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("issueDate")]
        public DateTime IssueDate { get; set; }

        [JsonProperty("expirationDate")]
        public DateTime ExpirationDate { get; set; }

        [JsonProperty("isCourse")]
        public bool IsCourse { get; set; }

        /// <summary>
        /// Returns the Issues list itself, seen as IERecipeItem, so it is null when Issues is null.
        /// </summary>
        public IEnumerable<IERecipeItem> Items
        {
            get { return this.Issues; }
        }

        public string LpuName { get; set; }

        public string MkbName { get; set; }

        public string DocumentStateName { get; set; }

        public string DocumentStateCode { get; set; }

        /// <summary>
        /// Builds "seria/number", showing "-" for a part that is blank or parses as a decimal equal
        /// to zero. Seria "00" with Number "123" gives "-/123", and Seria "AB" with Number "0"
        /// gives "AB/-". Parsing uses the current culture.
        /// </summary>
        public string SeriaNumber
        {
            get
            {
                string seria = this.Seria;
                decimal resSeria;
                if (string.IsNullOrWhiteSpace(this.Seria) || (decimal.TryParse(this.Seria, out resSeria) && resSeria == 0))
                {
                    seria = "-";
                }

                string number = this.Number;
                decimal resNumber;
                if (string.IsNullOrWhiteSpace(this.Number) || (decimal.TryParse(this.Number, out resNumber) && resNumber == 0))
                {
                    number = "-";
                }

                return string.Format("{0}/{1}", seria, number);
            }
        }

        public string DoctorCode { get; set; }

        /// <summary>
        /// InitData overwrites this with the last name plus initials whenever the patient is found.
        /// </summary>
        public string FioPatientName { get; set; }

        public DateTime? PatientBirthDate { get; set; }

        public int? PatientAge { get; set; }

        public string PatientAgeView
        {
            get { return SyvoVexInterfacesUtils.GetAgeView(this.PatientAge); }
        }

        public string FioDoctorName { get; set; }

        /// <summary>
        /// ErrorMessage, WarningMessage and InfoMessage hold texts joined by newlines by InitData;
        /// InfoMessageView combines all three through SyvoVexInterfacesUtils.
        /// </summary>
        public string ErrorMessage { get; set; }

        public string WarningMessage { get; set; }

        public string InfoMessage { get; set; }

        public string InfoMessageView
        {
            get { return SyvoVexInterfacesUtils.GetInfoMessageView(this.ErrorMessage, this.WarningMessage, this.InfoMessage); }
        }

        public ERecipeType RecipeType { get; set; }

        public string RecipeTypeView
        {
            get { return SyvoVexInterfacesUtils.GetRecipeTypeView(this.RecipeType); }
        }

        public string QRCode { get; set; }

        public ERecipeSource RecipeSource { get; set; }

        public string TotalSalesBefore { get; set; }

        public string ExtData { get; set; }

        /// <summary>
        /// Matched against the Id of DocumentStateList entries; as a plain int it is 0 when absent
        /// from JSON.
        /// </summary>
        [JsonProperty("documentStateId")]
        public int DocumentStateId { get; set; }

        [JsonProperty("isSpecialFeature")]
        public bool IsSpecialFeature { get; set; }

        [JsonProperty("urgencyMark")]
        public string UrgencyMark { get; set; }

        /// <summary>
        /// Chooses how InitData builds each issue's search query: by TrnName, CureFormName and
        /// Dosage when true, and by MnnName with prefix "!" otherwise.
        /// </summary>
        [JsonProperty("isVk")]
        public bool IsVk { get; set; }

        /// <summary>
        /// PeopleId, DoctorId and LpuId are keys into the lists of Addition; a null id skips that
        /// lookup.
        /// </summary>
        [JsonProperty("peopleId")]
        public long? PeopleId { get; set; }

        [JsonProperty("doctorId")]
        public long? DoctorId { get; set; }

        [JsonProperty("lpuId")]
        public long? LpuId { get; set; }

        [JsonProperty("mkbId")]
        public long? MkbId { get; set; }

        [JsonProperty("validPeriodId")]
        public long? ValidPeriodId { get; set; }

        [JsonProperty("issues")]
        public List<RetailRecipeIssue> Issues { get; set; }

        /// <summary>
        /// Matched to issues by ItemGuid to set Released and SalesBefore.
        /// </summary>
        [JsonProperty("sales")]
        public List<RetailRecipeSale> Sales { get; set; }

        /// <summary>
        /// Only checks whose Proc equals SALE feed the error, warning and info messages.
        /// </summary>
        [JsonProperty("checks")]
        public List<RetailRecipeCheck> Checks { get; set; }
    }
}
