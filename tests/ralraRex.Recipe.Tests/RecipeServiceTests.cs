/*
 * Runs the recipe API clients against a local HTTP service that answers a fixed sequence of
 * requests and records each one. Every test builds the service with its answers, points the client
 * settings at its URL and calls one client method. It then checks both the parsed response and
 * what was sent: the path, the Authorization header and the JSON body. The tests cover the direct
 * route, the gateway route, a new login after a 401 and service-described errors. They also check
 * request filters and recipe XML, which need no service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using ralraRex.RecipeAPI.Common.Enums;
using ralraRex.RecipeAPI.Server;
using ralraRex.RecipeAPI.Server.Settings;
using ralraRex.RecipeAPI.Transport;
using ralraRex.RecipeGatewayAPI;
using ralraRex.RecipeManagerAPI;
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.SyvoVex.Interfaces.Requests;
using ralraRex.SyvoVexAPI;
using ralraRex.SyvoVexAPI.Common.Requests;
using ralraRex.SyvoVexAPI.Common.Responses;
using Xunit;

namespace ralraRex.Recipe.Tests
{
    /// <summary>
    /// The recipe clients against a service on this machine (an HttpListener that answers in turn).
    /// </summary>
    public class RecipeServiceTests
    {
        /// <summary>
        /// Serves its answers in order on a background task, one request per answer, and records
        /// each request before replying. Dispose waits up to five seconds for every answer to be
        /// served, then closes the listener. A client that makes fewer calls than there are answers
        /// therefore makes Dispose wait the full five seconds.
        /// </summary>
        private sealed class Service : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            public readonly string Url;
            /// <summary>Per request: method, raw url, Authorization header, body.</summary>
            public readonly List<string[]> Seen = new List<string[]>();
            private readonly Task _serving;

            public Service(params Tuple<int, string>[] answers)
            {
                // Port 0 makes the system pick a free port, which is released and then used in the
                // HTTP prefix.
                var socket = new TcpListener(IPAddress.Loopback, 0);
                socket.Start();
                int port = ((IPEndPoint)socket.LocalEndpoint).Port;
                socket.Stop();
                Url = "http://localhost:" + port;
                _listener.Prefixes.Add(Url + "/");
                _listener.Start();
                _serving = Task.Run(() =>
                {
                    foreach (var answer in answers)
                    {
                        HttpListenerContext context = _listener.GetContext();
                        // The request is recorded before its response is sent. So once a client
                        // call returns, its entry is already in Seen for the test to read.
                        using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                            Seen.Add(new[] { context.Request.HttpMethod, context.Request.RawUrl, context.Request.Headers["Authorization"], reader.ReadToEnd() });
                        byte[] bytes = Encoding.UTF8.GetBytes(answer.Item2);
                        // The status is set before any body is written, because HttpListener sends
                        // the headers with the first write.
                        context.Response.StatusCode = answer.Item1;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
            }

            public void Dispose()
            {
                _serving.Wait(5000);
                _listener.Close();
            }
        }

        private static Tuple<int, string> Answer(int status, string body)
        {
            return Tuple.Create(status, body);
        }

        private static RetailRecipeSettings Settings(string url, bool gateway = false)
        {
            // Direct and gateway calls share one URL, so the same local service answers either
            // route. _UseGateway takes "1" or "0".
            return new RetailRecipeSettings { Url = url, UrlGateway = url, ClientId = "77", Token = "T1", Timeout = "10", _UseGateway = gateway ? "1" : "0" };
        }

        /// <summary>
        /// One recipe for person 5 with one item of MNN 1. The names are held in separate people
        /// and MNN lists, and the client joins them to the recipe by id.
        /// </summary>
        private const string ListAnswer =
            "{\"addition\":{\"recipes\":[{\"recipeGuid\":\"r1\",\"peopleId\":5,\"issues\":[{\"itemGuid\":\"i1\",\"mnnId\":1}]}]," +
            "\"peopleList\":[{\"id\":5,\"baseData\":{\"lastName\":\"Иванов\",\"firstName\":\"Пётр\",\"middleName\":\"Сергеевич\"}}]," +
            "\"mnnList\":[{\"id\":1,\"name\":\"Аспирин\"}]}}";

        [Fact]
        public void GetRecipesAsksTheServiceByPatientAndFillsNamesFromItsLists()
        {
            using (var service = new Service(Answer(200, ListAnswer)))
            {
                var response = new RecipeManagerApi(Settings(service.Url)).GetRecipes(new ERecipeRequest { Query = "123-456", FilterType = EFilterType.Snils.ToString() });

                ERecipe recipe = response.Payload.Single();
                // The patient name is the last name plus initials: Иванов, Пётр and Сергеевич give
                // "Иванов П.С.".
                Assert.Equal("Иванов П.С.", recipe.FioPatientName);
                Assert.Equal("Аспирин", recipe.Items.Single().MnnName);
                // Recipes of the direct route are marked as synchronized ones and saved under that source.
                Assert.Equal(ERecipeSource.RalraRexSync, recipe.RecipeSource);
                var doc = new XmlDocument();
                Assert.Equal("RalraRexSync", recipe.CreateXml(doc.AppendChild(doc.CreateElement("XML")))["RECIPE_SOURCE"].InnerText);
                Assert.False(response.ErrorBloc.IsCritical);
                string[] seen = service.Seen.Single();
                // The list endpoint receives the token as a bearer header. The body carries the
                // client id, and the query is sent as snils because of the chosen filter type.
                Assert.Equal("/api/RetailRecipe/list-retail-recipe", seen[1]);
                Assert.Equal("Bearer T1", seen[2]);
                Assert.Contains("\"clientId\":\"77\"", seen[3]);
                Assert.Contains("\"snils\":\"123-456\"", seen[3]);
            }
        }

        [Fact]
        public void RecipeSaleSendsOneLinePerChequeItemAndLotTakePair()
        {
            // Two issue items share one lot, and a third item is not a recipe issue. The lot takes
            // hold one entry for the shared lot and one null.
            var lot = Guid.NewGuid();
            var cheque = new ERecipeCheque();
            cheque.CHEQUE_ITEMS.Add(new ERecipeChequeItem { ID_LOT_GLOBAL = lot, IS_RECIPE_ISSUE = true, QUANTITY = 2, LOT_PRICE_VAT = 10.5m });
            cheque.CHEQUE_ITEMS.Add(new ERecipeChequeItem { ID_LOT_GLOBAL = lot, IS_RECIPE_ISSUE = true, QUANTITY = 1 });
            cheque.CHEQUE_ITEMS.Add(new ERecipeChequeItem { ID_LOT_GLOBAL = Guid.NewGuid(), IS_RECIPE_ISSUE = false, QUANTITY = 1 });
            var request = new ERecipeSaleRequest
            {
                Cheque = cheque,
                ContractorSelf = new ERecipeContractorSelf { NAME = "Аптека 1", A_COD = 9 },
                LotTakes = new[] { new ERecipeLotTake { IdLotGlobal = lot, RetailRecipeIssueItemGuid = "i1", Denominator = 2, Code = "15" }, null },
                RetailRecipeInfo = new RetailRecipeUpsertSaleInfo { RetailRecipeGuid = "r1" }
            };
            using (var service = new Service(Answer(200, "{}")))
            {
                var response = new RecipeManagerApi(Settings(service.Url)).RecipeSale(request);

                Assert.False(response.ErrorBloc.IsCritical);
                var sent = Newtonsoft.Json.JsonConvert.DeserializeObject<RetailRecipeSaleRequest>(service.Seen.Single()[3]);
                // A single line is sent with Quantity 2, which comes from the first item. The
                // second item on the same lot adds neither a line nor quantity, and the null take
                // and the non-issue item yield nothing.
                var line = sent.Recipes.Single();
                Assert.Equal("/api/RetailRecipe/upsert-retail-recipe-sale", service.Seen.Single()[1]);
                Assert.Equal("i1", line.ItemGuid);
                Assert.Equal(2, line.Quantity);
                Assert.Equal(2, line.Denominator);
                // The drugstore id is the settings' ClientId "77" as a number, and the product
                // code is the lot take's Code "15" as a number.
                Assert.Equal(77L, line.Drugstore.Id);
                Assert.Equal(15L, line.Product.Code);
            }
        }

        [Fact]
        public void AnUnauthorizedAnswerLogsInAgainAndRepeatsTheRequestWithTheNewToken()
        {
            // The answers are a 401, then a login reply carrying a new token, then the reply to
            // the repeated call.
            using (var service = new Service(
                Answer(401, ""),
                Answer(200, "{\"statusCode\":200,\"data\":{\"token\":\"T2\"}}"),
                Answer(200, "{}")))
            {
                var settings = Settings(service.Url);
                settings.Login = "user";

                var response = new SyvoVexManagerApi(settings).RetailRecipeStateChange(new RetailRecipeStateChangeRequest());

                Assert.NotNull(response);
                // The new token is written back into the same settings object that was passed in.
                Assert.Equal("T2", settings.Token);
                Assert.Equal(new[] { "/api/RetailRecipe/change-state-retail-recipe", "/api/Patient/patient-login", "/api/RetailRecipe/change-state-retail-recipe" }, service.Seen.Select(s => s[1]));
                // The login request carries no Authorization header and sends the settings' Login
                // as username. The repeated call then uses the new token.
                Assert.Null(service.Seen[1][2]);
                Assert.Contains("\"username\":\"user\"", service.Seen[1][3]);
                Assert.Equal("Bearer T2", service.Seen[2][2]);
            }
        }

        [Fact]
        public void ErrorsTheServiceDescribesMakeTheAnswerCritical()
        {
            // statusId 7 appears both in the descriptions and in the status errors, and that link
            // attaches the text "Рецепт закрыт" to the failure.
            const string answer = "{\"processDesc\":[{\"statusId\":7,\"type\":\"ERR\",\"text\":\"Рецепт закрыт\"}],\"processStatus\":[{\"errors\":[{\"statusId\":7}]}]}";
            using (var service = new Service(Answer(200, answer)))
            {
                var request = new ERecipeCloseCourseSaleRequest { RetailRecipeInfo = new RetailRecipeCloseCourseSaleInfo { RetailRecipeGuid = "r1", State = "PROVIDED" } };

                var response = new RecipeManagerApi(Settings(service.Url)).RecipeStateChange(request);

                Assert.True(response.ErrorBloc.IsCritical);
                Assert.Contains("Рецепт закрыт", response.ErrorBloc.ErrText);
                // The requested State "PROVIDED" is sent as the code of the new state.
                Assert.Contains("\"code\":\"PROVIDED\"", service.Seen.Single()[3]);
            }
        }

        [Fact]
        public void TheGatewayRouteReturnsTheGatewaysAnswer()
        {
            // On the gateway route the reply already has the ErrorBloc shape and becomes the
            // response as it is.
            using (var service = new Service(Answer(200, "{\"ErrorBloc\":{\"ErrText\":\"нет связи с ЕМИАС\",\"IsCritical\":true}}")))
            {
                var request = new ERecipeCancelRequest();

                var response = new RecipeManagerApi(Settings(service.Url, gateway: true)).RecipeSaledCancel(request);

                Assert.Equal("нет связи с ЕМИАС", response.ErrorBloc.ErrText);
                Assert.Equal("/api/v1/Recipe/Retail/Cancel", service.Seen.Single()[1]);
            }
        }

        [Fact]
        public void AGatewayFailureWithNoBodyIsReportedAsTheGateways()
        {
            using (var service = new Service(Answer(500, "")))
            {
                // A 500 with an empty body throws instead of returning. The exception keeps the
                // status code and names the gateway as the source in its message.
                var error = Assert.Throws<SyvoVexApiException>(() => new RecipeGatewayApi(Settings(service.Url, gateway: true)).GetListRetailRecipe(new ERecipeRequest()));

                Assert.Equal(HttpStatusCode.InternalServerError, error.HttpStatusCode);
                Assert.Contains("Источник API: Шлюз.", error.ToMessage());
            }
        }

        [Fact]
        public void ListRequestFiltersByCredentialInBothOpenStatesOrByTheRecipeGuidAlone()
        {
            // A passport search gives two filters, one for each open state, both with the same
            // credential.
            var byPassport = new ListRetailRecipeRequest("4510 123456", EFilterType.Passport.ToString(), "77");
            Assert.Equal(new[] { "ACPT", "PARTIAL_PROVIDED" }, byPassport.Filter.Select(f => f.DocumentState.Code));
            Assert.All(byPassport.Filter, f => Assert.Equal("4510 123456", f.People.Credential));

            var guid = Guid.NewGuid();
            // A recipe guid search gives one filter that holds the guid and no person.
            var byGuid = new ListRetailRecipeRequest(guid.ToString(), EFilterType.RecipeGuid.ToString(), "77");
            Assert.Equal(guid.ToString(), byGuid.Filter.Single().RecipeGuid);
            Assert.Null(byGuid.Filter.Single().People);
        }

        [Fact]
        public void RecipeXmlTakesTheQrCodeAsExternalIdForTheExternalApiAndOmitsAnUnsetSource()
        {
            var doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("XML"));
            // For an external API recipe, ID_EXT is "0012345", what remains of the QR code
            // "RX:0012345".
            var recipe = new ERecipe { RecipeGuid = Guid.NewGuid().ToString(), QRCode = "RX:0012345", RecipeSource = ERecipeSource.ExternalAPI };

            XmlNode node = recipe.CreateXml(root);
            Assert.Equal("0012345", node["ID_EXT"].InnerText);
            Assert.Equal("ExternalAPI", node["RECIPE_SOURCE"].InnerText);

            // With the source None, ID_EXT falls back to the recipe guid and no RECIPE_SOURCE
            // element is written.
            recipe.RecipeSource = ERecipeSource.None;
            node = recipe.CreateXml(root);
            Assert.Equal(recipe.RecipeGuid, node["ID_EXT"].InnerText);
            Assert.Null(node["RECIPE_SOURCE"]);
        }

        [Fact]
        public void AFailedLoginGivesNoAnswerRatherThanAnError()
        {
            using (var service = new Service(Answer(500, "")))
            {
                var settings = Settings(service.Url);
                // An empty token makes the client log in first. The login fails with 500, and the
                // call returns null without ever reaching the state-change endpoint.
                settings.Token = "";

                Assert.Null(new SyvoVexManagerApi(settings).RetailRecipeStateChange(new RetailRecipeStateChangeRequest()));
                Assert.Equal("/api/Patient/patient-login", service.Seen.Single()[1]);
            }
        }
    }
}
