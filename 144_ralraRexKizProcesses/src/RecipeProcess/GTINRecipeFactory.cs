/*
 * Builds the request that registers disposal by prescription. The document number is split into a
 * series and a number. Each target-state item from the state cache becomes an sgtin entry with its
 * sold part. CreateRequest returns null when DisposalRegistrator.Ping() returns true or when no
 * entries are added. The constructors and CreateEfRequest carry the current and target states the
 * same way as the other send factories. The remaining overrides choose a one-time lifetime and
 * GTINSendService.
 */
using System;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Structures;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.RecipeProcess
{
    public class GTINRecipeFactory : GTINSendFactory<recipe_header>
    {
        /// <summary>
        /// For EfApi
        /// </summary>
        public GTINRecipeFactory(GTINEfApiInfo info)
            : base((EKizStateOuter)info.StateFrom, (EKizStateOuter)info.StateTo)
        {
            Document = info.Document;
        }

        public GTINRecipeFactory(KizDocument kizDocument, EKizStateOuter currentState, EKizStateOuter targetState)
            : base(currentState, targetState)
        {
            Document = kizDocument;
        }

        public override recipe_header CreateRequest(KizDocument kizDocument)
        {
            // A true result from Ping ends the build with null, which is the same result as an
            // empty request.
            if (Kz.Config.DisposalRegistrator.Ping())
            {
                return null;
            }
            var request = new recipe_header();
            string docNum;
            string docSeries;
            // For example, "AB/123" gives series "AB" and number "123", while "123" gives number
            // "123" and no series.
            ParseDocNum(kizDocument.DocNum, out docNum, out docSeries);

            var recipe = new recipe
            {
                subject_id = kizDocument.SubjectId,
                operation_date = kizDocument.OperationDate.ToLocalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"),
                doc_num = docNum,
                doc_series = docSeries,
                doc_date = kizDocument.DocDate.ToLocalTime().ToString("dd.MM.yyyy")
            };

            foreach (var kiz in Kz.Cache.State.GetAll(kizDocument, TargetState))
            {
                kiz.REQUEST_ID = kizDocument.RequestId;
                string skGtin = kiz.GTIN_SGTIN;
                skGtin.With(x=>
                    recipe.order_details.Add(new recipe_union
                        {
                            sgtin = x,
                            sold_part = kiz.GetSoldPart()
                        }));
            }

            // No entries means null, so no request is sent.
            if (recipe.order_details.Count == 0)
            {
                return null;
            }

            request.recipes.Add(recipe);

            return request;
        }

        public override GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            var info = base.CreateEfRequest(kizDocument);

            info.StateFrom = (int)CurrentState;
            info.StateTo = (int)TargetState;

            return info;
        }

        public override Extensions.Traces.GTINFault CreateFault()
        {
            return new Extensions.Traces.GTINRegisterRecipeEventFault();
        }

        public override GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public override IGTINService GetService()
        {
            return new GTINSendService();
        }

        static void ParseDocNum(string seriesNum, out string docNum, out string docSeries)
        {
            // A null input becomes an empty number with no series.
            docNum = seriesNum ?? String.Empty;
            docSeries = null;
            var pos = docNum.IndexOf('\\');
            // A backslash takes priority; a slash is used only when there is no backslash.
            pos = pos < 0 ? docNum.IndexOf('/') : pos;

            // A separator at the first or last position, or no separator at all, keeps the whole
            // string as the number. For example, "/123" stays "/123" with no series.
            if (pos <= 0 || pos >= docNum.Length - 1)
            {
                return;
            }
            docSeries = docNum.Substring(0, pos);
            docNum = docNum.Substring(pos + 1);
        }
    }
}
