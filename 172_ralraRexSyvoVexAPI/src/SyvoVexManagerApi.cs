/*
 * Wraps SyvoVexApi with login, token saving, retries and error logging for the retail recipe
 * endpoints. The manager and the inner API share one settings instance, so a token stored by Login
 * is the one the API sends on later calls. Each endpoint method wraps its API call in a lambda and
 * passes it to ProcessResponse. ProcessResponse logs in first when the settings report no token,
 * then runs the call. On a SyvoVexApiException it retries, clearing the token on 401 so the retry
 * can log in again. The endpoint methods report failures through the logger and a null result
 * rather than by throwing.
 */
using System;
using System.Net;
using ralraRex.RecipeAPI.Common;
using ralraRex.RecipeAPI.Server.Settings;
using ralraRex.SyvoVexAPI.Common;
using ralraRex.SyvoVexAPI.Common.Entities;
using ralraRex.SyvoVexAPI.Common.Requests;
using ralraRex.SyvoVexAPI.Common.Responses;

namespace ralraRex.SyvoVexAPI
{
    public class SyvoVexManagerApi
    {
        private readonly SyvoVexApi _api;
        private readonly RetailRecipeSettings _settings;

        public SyvoVexManagerApi(RetailRecipeSettings settings)
        {
            this.Logger = RetailRecipeLogger.Instance;
            this._settings = settings;
            this._api = new SyvoVexApi(settings);
        }

        /// <summary>
        /// Обработчик ошибок
        /// </summary>
        public RetailRecipeLogger Logger { get; protected set; }

        /// <summary>
        /// Выполнить авторизацию в API
        /// </summary>
        public LoginResponse Login()
        {
            LoginResponse response = this._api.Login();

            // Only a 200 status with a non-blank token updates the settings; any other response is
            // returned unchanged and the old token stays in place.
            if (response != null && response.StatusCode == 200)
            {
                Logger.Trace(string.Format("Метод {0} выполнен успешно", "patient-login"));
                if (response.Data != null && !string.IsNullOrWhiteSpace(response.Data.Token))
                {
                    this._settings.Token = response.Data.Token;
                    Logger.Trace("Получен токен авторизации");

                    try
                    {
                        // Persists the new token. A save failure is only logged, so the token
                        // still holds in memory for this instance's settings.
                        new RetailRecipeSettingsObjectController().Save(this._settings);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Ошибка при сохранении настроек после успешного выполнения метода api/Patient/patient-login");
                        Logger.Error(ex);
                    }
                }
            }

            return response;
        }

        protected T ProcessResponse<T>(Func<T> requestFunc, string commandName = "", int maxCountAuthorize = 3, int countAuthorize = 0)
            where T : class
        {
            T responseObject = null;
            // Login errors are logged and swallowed; if no token results, the request below is
            // skipped and null is returned.
            if (!this._settings.IsToken)
            {
                try
                {
                    Login();
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Ошибка при выполнении метода {0}", "patient-login"));
                    Logger.Error(ex);
                }
            }

            if (this._settings.IsToken)
            {
                try
                {
                    responseObject = requestFunc();
                }
                catch (SyvoVexApiException exetption)
                {
                    // Clearing the token lets the IsToken check at the start of the recursive call
                    // trigger a fresh Login before the request is repeated.
                    if (exetption.HttpStatusCode == HttpStatusCode.Unauthorized)
                    {
                        //для обновления токена
                        this._settings.Token = string.Empty;
                    }
                    // Any SyvoVexApiException is retried, not only Unauthorized. Other status
                    // codes repeat with the same token.
                    if (countAuthorize > maxCountAuthorize - 1)
                    {
                        // With the defaults, attempts run at countAuthorize 0, 1, 2 and 3. The
                        // check 3 > 2 is true only when the attempt at 3 fails, so the error is
                        // logged and null returned after at most four calls of requestFunc.
                        Logger.Error(string.Format("Ошибка при выполнении метода {0}", commandName));
                        Logger.Error(exetption);
                    }
                    else
                    {
                        // The result of the deeper call becomes this call's result, which is null
                        // if the final attempt fails.
                        responseObject = ProcessResponse(requestFunc, commandName, maxCountAuthorize, countAuthorize + 1);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions other than SyvoVexApiException are not retried and yield null.
                    Logger.Error(string.Format("Ошибка при выполнении метода {0}", commandName));
                    Logger.Error(ex);
                }
            }

            return responseObject;
        }

        /// <summary>
        /// Подобрать частную торговлю
        /// </summary>
        public ListRetailRecipeResponse GetListRetailRecipe(ListRetailRecipeRequest request)
        {
            // The lambda captures the request, so ProcessResponse can run the same call again on
            // each retry.
            Func<ListRetailRecipeResponse> requestFunc = () =>
            {
                ListRetailRecipeResponse response = this._api.GetListRetailRecipe(request);
                return response;
            };

            // The command name appears only in error log messages, not in the request.
            ListRetailRecipeResponse responseObject = ProcessResponse(requestFunc, "list-retail-recipe");
            return responseObject;
        }

        /// <summary>
        /// Частная торговля
        /// </summary>
        public RetailRecipeSaleResponse RetailRecipeSale(RetailRecipeSaleRequest request)
        {
            Func<RetailRecipeSaleResponse> requestFunc = () =>
            {
                RetailRecipeSaleResponse response = this._api.RetailRecipeSale(request);
                return response;
            };

            RetailRecipeSaleResponse responseObject = ProcessResponse(requestFunc, "upsert-retail-recipe-sale");
            return responseObject;
        }

        /// <summary>
        /// Изменение статуса рецепта частной торговли по коду рецепта
        /// </summary>
        public RetailRecipeStateChangeResponse RetailRecipeStateChange(RetailRecipeStateChangeRequest request)
        {
            Func<RetailRecipeStateChangeResponse> requestFunc = () =>
            {
                RetailRecipeStateChangeResponse response = this._api.RetailRecipeStateChange(request);
                return response;
            };

            RetailRecipeStateChangeResponse responseObject = ProcessResponse(requestFunc, "change-state-retail-recipe");
            return responseObject;
        }
    }
}
