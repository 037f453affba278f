/*
 * Client for the remote recipe SOAP service, built like the drugstore client but with the recipe
 * URL and a raised receive limit. Public methods add the configured ClientId to each call and turn
 * any failure inside their try into RemoteLgotaServiceException. Several methods first translate
 * between local types and service contracts: RecipeResponse maps LgotaRecipeStatus through
 * GetResultProcessing, CreateRecipe maps a BarcodeRecipe to RecipeClient and inspects the saved
 * copy, and lookups split a combined series-and-number string. DateTime fields go out with a
 * matching Specified flag, so DateTime.MinValue is left out of the XML instead of being sent.
 */
using System;
using System.ServiceModel;
using ralraRex.Hosts;
using ralraRex.DownloadManager.Common.LgotaRecipeServiceReference;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// Wraps RecipeServiceSoapClient and handle all exceptions it can throw.
    /// </summary>
    internal class RemoteLgotaRecipeService
    {
        #region Constants

        /// <summary>
        /// Key for the configured binding; the fallback binding built in the constructor is also
        /// given this name.
        /// </summary>
        private const string BindingName = "RemoteLgotaRecipeService";

        #endregion // Constants

        #region Fields

        private readonly RecipeServiceSoapClient _remote;
        private readonly LgotaRecipeServiceSettings _settings;
        
        #endregion // Fields
        
        #region Constructors

        /// <summary>
        /// RemoteLgotaRecipeService
        /// </summary>
        public RemoteLgotaRecipeService(LgotaRecipeServiceSettings settings)
        {
            _settings = settings;

            // A configured binding is preferred. The proxy, https and message-size settings below
            // are then forced onto it, overriding the configuration.
            var basicHttpBinding = BasicConfigurationUtils.Resolve<BasicHttpBinding>(BindingName);
            if (basicHttpBinding == null)
            {
                basicHttpBinding = new BasicHttpBinding(BasicHttpSecurityMode.None);
                basicHttpBinding.Name = BindingName;
            }

            basicHttpBinding.UseDefaultWebProxy = true;
            if (new Uri(_settings.LgotaRecipeServiceUrl).Scheme == "https")
            {
                basicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            }

            // Set after resolution, so this replaces any configured limit with the largest int for
            // every instance. This setting bounds how large a recipe array response may be.
            basicHttpBinding.MaxReceivedMessageSize = Int32.MaxValue;

            var endpointAddress = new EndpointAddress(_settings.LgotaRecipeServiceUrl);
            _remote = new RecipeServiceSoapClient(basicHttpBinding, endpointAddress);
        }

        #endregion // Constructors

        #region Methods
        
        public bool RecipeResponse(LgotaRecipeStatus[] changedRecipes)
        {
            // Mapping runs before the try. A null changedRecipes, or an exception from
            // GetResultProcessing, therefore reaches the caller unwrapped. An empty array still
            // produces a request with no items, and that request is sent.
            var recipeResponseInfos = new RecipeResponseInfo[changedRecipes.Length];

            for (int i = 0; i < changedRecipes.Length; i++)
            {
                recipeResponseInfos[i] = GetResultProcessing(changedRecipes[i]);
            }

            try
            {
                var recipeResponseInfoResult = _remote.RecipeResponse(_settings.ClientId, recipeResponseInfos);
                // Returns true only when the service returned a result object and its ErrorMsg is
                // null, empty or whitespace. Any message text, or a null result, gives false
                // instead of an exception.
                return recipeResponseInfoResult != null && string.IsNullOrWhiteSpace(recipeResponseInfoResult.ErrorMsg);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при отправке статусов рецептов", ex);
            }
        }

        /// <summary>
        /// Copies one local recipe status into the service contract field by field. Id takes the
        /// combined SeriaNumber, ChequeDate comes from DateModifiedState, and Code is converted
        /// through LgotaRecipeStatus.GetStatusCode.
        /// </summary>
        private RecipeResponseInfo GetResultProcessing(LgotaRecipeStatus changedRecipe)
        {
            var recipeResponseInfo = new RecipeResponseInfo
                                     {
                                         Id = changedRecipe.SeriaNumber,
                                         UnifyId = changedRecipe.UnifyId,
                                         ContractorId = changedRecipe.ContractorId,
                                         SupplierId = changedRecipe.SupplierId,
                                         RetailPrice = changedRecipe.RetailPrice,
                                         Quantity = changedRecipe.Quantity,
                                         SaleDate = changedRecipe.SaleDate,
                                         Note = changedRecipe.Note,
                                         Denominator = changedRecipe.Denominator,
                                         IdGosContract = changedRecipe.IdGosContract,
                                         IdChequeItemGlobal = changedRecipe.IdChequeItemGlobal,
                                         IdGosContractGoods = changedRecipe.IdGosContractGoods, 
                                         IdLotGlobal = changedRecipe.IdLotGlobal,
                                         ChequeDate = changedRecipe.DateModifiedState,
                                         ChequeDateSpecified = (changedRecipe.DateModifiedState != DateTime.MinValue),
                                         UserLogin = changedRecipe.UserLogin,
                                         UserName = changedRecipe.UserName,
                                         Code = LgotaRecipeStatus.GetStatusCode(changedRecipe.Code)
                                     };

            // XmlSerializer writes SaleDate only when SaleDateSpecified is true. No DateTime is
            // below MinValue, so this test matches the != MinValue test used for ChequeDate, and
            // an unset sale date is omitted.
            recipeResponseInfo.SaleDateSpecified = (recipeResponseInfo.SaleDate > DateTime.MinValue);

            return recipeResponseInfo;
        }

        /// <summary>
        /// RecipeRequest
        /// </summary>
        public Recipe[] RecipeRequest()
        {
            try
            {
                // Returns the service's array as is, including null or empty.
                return _remote.RecipeRequest(_settings.ClientId);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении рецептов", ex);
            }
        }

        public Recipe[] RecipePatientRequest(RecipeRequest2 patientParam)
        {
            try
            {
                // Calls the service's RecipeRequest2 with the patient parameters. It uses the same
                // error message as RecipeRequest, so the message alone does not tell the two
                // failures apart.
                return _remote.RecipeRequest2(_settings.ClientId, patientParam);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении рецептов", ex);
            }
        }

        public void CreateRecipe(BarcodeRecipe recipe)
        {
            try
            {
                // Builds the service-side RecipeClient from the scanned BarcodeRecipe. Some fields
                // change name on the way: LekForm becomes CureformCode, FundingSource becomes
                // FundingSourceCode and Reserve becomes NosologyCode.
                var source = new RecipeClient();
                source.CureformCode = recipe.LekForm;
                source.DoctorCode = recipe.DoctorCode;
                source.Dosage = recipe.Dosage;
                source.FundingSourceCode = recipe.FundingSource;
                // IsTrn is always the inverse of IsMnn.
                source.IsTrn = !recipe.IsMnn;
                source.IsVk = recipe.IsVk;
                source.IssueDate = recipe.IssueDate;
                // Omits IssueDate from the XML when it was never set and is still
                // DateTime.MinValue.
                source.IssueDateSpecified = (source.IssueDate != DateTime.MinValue);
                source.LpuFoms = recipe.LpuFoms;
                source.LpuOgrn = recipe.LpuOgrn;
                source.MkbCode = recipe.MkbCode;
                // The single TrnCode value goes to either MnnCode or TrnCode, depending on IsMnn,
                // and the other field becomes null. For example, with IsMnn true and code c:
                // MnnCode is c, TrnCode is null, IsTrn is false and MnnFound is true.
                source.MnnCode = recipe.IsMnn ? recipe.TrnCode : null;
                source.NosologyCode = recipe.Reserve;
                source.Number = recipe.Number;
                source.PayPercent = recipe.PayPercent;
                source.PrivilegeCode = recipe.PrivilegeCode;
                source.Quantity = recipe.Quantity;
                source.Seria = recipe.Seria;
                source.Snils = recipe.Snils;
                source.TrnCode = recipe.IsMnn ? null : recipe.TrnCode;
                source.UnitCode = recipe.Unit;
                source.ValidPeriodCode = recipe.ValidPeriodCode;
                source.MnnFound = recipe.IsMnn;
                // Sends a one-element array and reads back the saved copies. A null or empty reply
                // is treated as "not saved".
                var recipeClients = _remote.RecipesClientSave(_settings.ClientId, new []{source});
                if ((recipeClients == null) || recipeClients.Length == 0)
                {
                    throw new Exception("Рецепт не был сохранен");
                }

                // Only the first returned element is checked. It replaces source, so the Uploaded
                // test and the payload read the server's values, not the ones set above.
                source = recipeClients[0];
                if (source.Uploaded == false)
                {
                    // Carries the server's RecipeCheck text and the per-field found flags. Because
                    // it is thrown inside the try, it reaches the caller as the InnerException of
                    // a RemoteLgotaServiceException, as does the plain exception above.
                    throw new LgotaRecipeWasNotUploadedException(source.RecipeCheck, this.GetPayload(source));
                }
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при сохранении рецепта в льготе", ex);
            }
        }

        /// <summary>
        /// Copies each found flag from the server's RecipeClient so a caller can see which lookup
        /// failed. For example, DoctorFound false with all other flags true points at the doctor
        /// code.
        /// </summary>
        private LgotaRecipeWasNotUploadedExceptionPayload GetPayload(RecipeClient source)
        {
            return new LgotaRecipeWasNotUploadedExceptionPayload()
            {
                PatientFound = source.PatientFound,
                LpuFound = source.LpuFound,
                DoctorFound = source.DoctorFound,
                MkbFound = source.MkbFound,
                FundingSourceFound = source.FundingSourceFound, 
                ProgramFound = source.ProgramFound, 
                NosologyFound = source.NosologyFound, 
                PrivilegeCodeFound = source.PrivilegeCodeFound, 
                ValidPeriodFound = source.ValidPeriodFound, 
                PayPercentFound = source.PayPercentFound, 
                TrnFound = source.TrnFound, 
                MnnFound = source.MnnFound, 
                CureformFound = source.CureformFound
            };
        }

        /// <summary>
        /// QueryRecipe
        /// </summary>
        public Recipe QueryRecipe(string seriaNumber, DateTime saleDate)
        {
            try
            {
                // The split result is read at index 0 as series and index 1 as number. A failure
                // in splitting or indexing happens inside the try and is wrapped like a service
                // failure.
                var strings = LgotaRecipeServiceUtils.SplitSeriaNumber(seriaNumber);
                return _remote.RecipeFind(_settings.ClientId, strings[0], strings[1], saleDate);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении рецепта по серии и номеру", ex);
            }
        }
        
        /// <summary>
        /// RecipeCheck
        /// </summary>
        public string RecipeCheck(string seriaNumber, DateTime saleDate)
        {
            try
            {
                // Only Id and SaleDate are filled. Unlike QueryRecipe, Id keeps the combined
                // series and number unsplit.
                var recipe = new RecipeResponseInfo();
                recipe.Id = seriaNumber;
                recipe.SaleDate = saleDate;
                recipe.SaleDateSpecified = (saleDate > DateTime.MinValue);
                // The service's string is returned unchanged; it is not interpreted here.
                return _remote.RecipeCheck(_settings.ClientId, recipe);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при проверке рецепта", ex);
            }
        }

        /// <summary>
        /// DelayRecipe
        /// </summary>
        public string DelayRecipe(string seriaNumber, DateTime date)
        {
            try
            {
                // Splits the series and number the same way as QueryRecipe, so the same format
                // rules apply to seriaNumber.
                var strings = LgotaRecipeServiceUtils.SplitSeriaNumber(seriaNumber);
                return _remote.RecipeDelay(_settings.ClientId, strings[0], strings[1], date);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при постановке рецепта на отсроченное обслуживание", ex);
            }
        }
        
        /// <summary>
        /// CanModifyRecipe
        /// </summary>
        public bool CanModifyRecipe(string seriaNumber)
        {
            try
            {
                var recipeResponseInfo = new RecipeResponseInfo();
                recipeResponseInfo.Id = seriaNumber;
                // A null reply becomes an empty string, so Trim cannot throw. Null, empty or
                // whitespace-only text means the recipe may be modified; any other text means it
                // may not.
                var recipeEditCheck = _remote.RecipeEditCheck(_settings.ClientId, recipeResponseInfo) ?? String.Empty;
                return String.IsNullOrEmpty(recipeEditCheck.Trim());
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении статуса рецепта", ex);
            }
        }

        /// <summary>
        /// Выгружает базу рецептов для перевыгрузки
        /// </summary>
        public Recipe[] RecipeRequestRepeat()
        {
            try
            {
                return _remote.RecipeRequestRepeat(_settings.ClientId);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении рецептов для перевыгрузки", ex);
            }
        }

        public RecipeReestr[] RecipeReestrRequest()
        {
            try
            {
                // Returns the registries exactly as the service sends them.
                return _remote.RecipeReestrRequest(_settings.ClientId);
            }
            catch (Exception ex)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении реестров рецептов", ex);
            }
        }

        #endregion // Methods
    }
}
