/*
 * Base class for API replies, holding a processed-count string, message descriptions, per-row
 * statuses and a SimpleRequest reference. GetResponseMessages joins the two lists. It looks up
 * each error id of each ProcessStatus by StatusId in ProcessDesc and sorts the matched text into
 * error, warning or info sections by Type. The result lists only the sections that got text, in
 * that order, and isError reports whether any ERR text was found.
 */
namespace ralraRex.SyvoVexAPI.Common.Responses
{
    using System;
    using System.Collections.Generic;

    using Newtonsoft.Json;
    using System.Text;
    using ralraRex.RecipeAPI.Common.Entities.Transport;
    using ralraRex.RecipeAPI.Common.Enums;

    public class SyvoVexApiResult
    {
        [JsonProperty("countsProcessed")]
        public string CountsProcessed { get; set; }

        [JsonProperty("processDesc")]
        public List<ProcessDesc> ProcessDesc { get; set; }

        [JsonProperty("processStatus")]
        public List<ProcessStatus> ProcessStatus { get; set; }

        public SimpleRequest Request { get; set; }

        public SyvoVexApiResult()
        {
        }

        static public string GetResponseMessages(SyvoVexApiResult response, out bool isError)
        {
            var errMessage = new StringBuilder();
            var wrnMessage = new StringBuilder();
            var infMessage = new StringBuilder();

            errMessage.AppendLine("Ошибки:");
            wrnMessage.AppendLine("Предупреждения:");
            infMessage.AppendLine("Инфо:");

            isError = false;
            bool isWarn = false;
            bool isInf = false;
            // If the response or either list is null, nothing is matched and the method returns an
            // empty string with isError false.
            if (response != null && response.ProcessStatus != null && response.ProcessDesc != null)
            {
                foreach (var status in response.ProcessStatus)
                {
                    if (status.Errors != null)
                    {
                        foreach (var error in status.Errors)
                        {
                            // Find takes the first description with that StatusId. An id with no
                            // description, or a Type other than ERR, WRN or INF, adds nothing.
                            var res = response.ProcessDesc.Find(err => err.StatusId == error.StatusId);
                            if (res != null)
                            {
                                if (res.Type == EErrorType.ERR.ToString())
                                {
                                    errMessage.AppendLine(res.Text);
                                    isError = true;
                                }
                                else if (res.Type == EErrorType.WRN.ToString())
                                {
                                    wrnMessage.AppendLine(res.Text);
                                    isWarn = true;
                                }
                                else if (res.Type == EErrorType.INF.ToString())
                                {
                                    infMessage.AppendLine(res.Text);
                                    isInf = true;
                                }
                            }
                        }
                    }
                }

                if (isError || isWarn || isInf)
                {
                    // Each non-empty section becomes its heading, its texts and one extra blank
                    // line. For example, a single WRN text yields the warnings heading, that text,
                    // then an empty line.
                    string err = isError ? errMessage + Environment.NewLine : string.Empty;
                    string wrn = isWarn ? wrnMessage + Environment.NewLine : string.Empty;
                    string inf = isInf ? infMessage + Environment.NewLine : string.Empty;

                    if (!isError)
                        return string.Format("{0}{1}", wrn, inf);
                    else
                        return string.Format("{0}{1}{2}", err, wrn, inf);
                }
                else
                    return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
