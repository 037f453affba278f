/*
 * Builds the JSON body for listing retail recipes from a query, a filter type name and a client
 * id. The three-argument constructor compares FilterType with EFilterType member names and copies
 * Query into a People object or parses it as a recipe GUID. It then fills Filter with one of two
 * shapes. Without a GUID, Filter gets two entries sharing that People and one sale date, one for
 * ACPT and one for PARTIAL_PROVIDED. With a GUID, Filter gets a single entry for that GUID. The
 * parameterless constructor leaves Filter null.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using ralraRex.SyvoVex.Interfaces.Enums;
using ralraRex.SyvoVex.Interfaces.Requests;
using ralraRex.SyvoVexAPI.Common.Entities;
using ralraRex.SyvoVexAPI.Common.Enums;

namespace ralraRex.SyvoVexAPI.Common.Requests
{
    public class ListRetailRecipeRequest : ERecipeRequest
    {
        public ListRetailRecipeRequest() :
            base() {
        }

        public ListRetailRecipeRequest(string query, string filterType, string clientId) :
            base() {
            Query = query;
            FilterType = filterType;
            СlientId = clientId;

            var people = new People();
            var filterGuid = Guid.Empty;

            // The comparison is case-sensitive. An unmatched filter type leaves People empty, so
            // the two state filters are still sent.
            if (FilterType == EFilterType.ByPeopleId.ToString())
            {
                long id = 0;
                // A non-numeric Query leaves id at 0. For example, "abc" gives People.Id 0.
                long.TryParse(Query, out id);
                people.Id = id;
            }
            else if (FilterType == EFilterType.ByPeopleSnils.ToString())
            {
                people.Snils = Query;
            }
            else if (FilterType == EFilterType.ByPeopleCredential.ToString())
            {
                people.Credential = Query;
            }
            else if (FilterType == EFilterType.ByRecipeGuid.ToString())
            {
                Guid pidGuid = Guid.Empty;
                // An unparsable Query leaves Guid.Empty, which sends the request down the
                // people-filter branch with an empty People.
                Guid.TryParse(Query, out pidGuid);
                filterGuid = pidGuid;
            }

            var saleDate = DateTime.Now;

            Filter = new List<RetailRecipeFilter>();
            if (filterGuid == Guid.Empty)
            {
                var filter1 = new RetailRecipeFilter();
                filter1.People = people;
                filter1.DocumentState = new RetailRecipeDocumentState() { Code = ERecipeState.ACPT.ToString() };
                filter1.SaleDate = saleDate;

                Filter.Add(filter1);

                var filter2 = new RetailRecipeFilter();
                filter2.People = people;
                filter2.DocumentState = new RetailRecipeDocumentState() { Code = ERecipeState.PARTIAL_PROVIDED.ToString() };
                filter2.SaleDate = saleDate;

                Filter.Add(filter2);
            }
            else
            {
                var filter = new RetailRecipeFilter();
                filter.RecipeGuid = filterGuid.ToString();
                filter.SaleDate = saleDate;

                Filter.Add(filter);
            }
        }
        
        [JsonProperty("clientId")]
        public string СlientId { get; set; }

        [JsonProperty("filter")]
        public List<RetailRecipeFilter> Filter { get; set; }
    }
}
