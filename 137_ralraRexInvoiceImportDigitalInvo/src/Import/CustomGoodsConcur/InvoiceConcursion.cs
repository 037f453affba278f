/*
 * Scores catalog goods ids against an invoice line's synonym groups. ConcurByKeywords starts one
 * ConcurWord per group through delegate BeginInvoke. Each worker rates every dictionary key
 * against the group's words and keeps, for each linked goods id, its best rating times factor;
 * FillRating then adds these into one rating table under a shared lock. The caller waits on one
 * ManualResetEvent per group, and then ProcessRating keeps only the ids in the top band of 50
 * points. A change in the AsyncState yields an empty result.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class InvoiceConcursion
    {
        /// <summary>
        /// Rating scale for one key-word pair: 10 is the floor for prefix matches longer than one
        /// character, 12 the base for close prefixes and exact matches, and 15 the cap and the
        /// score for equal numbers.
        /// </summary>
        public const int MaxRating = 15;
        public const int MinRating = 10;
        public const int MidRating = 12;

        private delegate void ConcurWordDelegate(KeywordsDictionary keys, Synonim word, ProcessIdsDelegate processIds, AsyncState sync);
        private delegate void ProcessIdsDelegate(Dictionary<long, int> ids);

        /// <summary>
        /// Runs on a pool thread for one synonym group. Each goods id linked to any matching key
        /// keeps only its best rating times factor, so one group adds at most one value per goods.
        /// Reading keys[key] may load links from the database on first use.
        /// </summary>
        private static void ConcurWord(KeywordsDictionary keys, Synonim word, ProcessIdsDelegate processIds, AsyncState sync)
        {
            var ids = new Dictionary<long, int>();

            foreach (string key in keys.Keys)
            {
                if (sync.IsModified())
                {
                    break;
                }

                int keyFactor;
                int keyRating = GetMaxWordRating(key, word, out keyFactor);

                if (keyRating == 0)
                {
                    continue;
                }

                foreach (long value in keys[key])
                {
                    if (sync.IsModified())
                    {
                        break;
                    }

                    if (!ids.ContainsKey(value))
                    {
                        ids.Add(value, 0);
                    }

                    int keyValue = keyRating * keyFactor;
                    if (ids[value] < keyValue)
                    {
                        ids[value] = keyValue;
                    }
                }
            }

            processIds.Invoke(ids);
        }

        /// <summary>
        /// Best rating of the key against any word of the group, with that word's factor; ties keep
        /// the earlier word, and no match gives 0 with factor 0.
        /// </summary>
        private static int GetMaxWordRating(string key, Synonim synonimn, out int factor)
        {
            int rating = 0;
            int ratingFactor = 0;
            int factr;

            int rate;
            foreach (string word in synonimn.Words)
            {
                rate = GetWordRating(key, word, out factr);
                if (rating < rate)
                {
                    rating = rate;
                    ratingFactor = factr;
                }
            }

            factor = ratingFactor;
            return rating;
        }

        /// <summary>
        /// The factor is the length of the contained string: the word length when the key contains
        /// the word, the key length when only the word contains the key. Numbers count only when
        /// equal, so "50" against "500" gives 0. Containment that does not start at position 0 goes
        /// to GetContainsRating, a prefix of different length to GetStartsWithRating, and equal
        /// strings to GetEqualsRating. Example: key "milk" and word "mil" is a prefix with factor 3
        /// and rates 14.
        /// </summary>
        public static int GetWordRating(string key, string word, out int factor)
        {
            factor = word.Length;
            int index = key.IndexOf(word);
            if (index == -1)
            {
                index = word.IndexOf(key);
                if (index == -1)
                {
                    return 0;
                }
                factor = key.Length;
            }

            int number;
            if (Int32.TryParse(word, out number)
                || Int32.TryParse(key, out number))
            {
                factor = word.Length;
                if (word.Equals(key, StringComparison.InvariantCultureIgnoreCase))
                {
                    return MaxRating;
                }
                return 0;
            }

            if (index != 0)
            {
                return GetContainsRating(key, word);
            }

            if (key.Length != word.Length)
            {
                return GetStartsWithRating(key, word);
            }

            return GetEqualsRating(key);
        }

        /// <summary>
        /// 12 plus three quarters of the length, truncated and capped: lengths 1, 2 and 3 give 12,
        /// 13 and 14, and 4 or more give 15.
        /// </summary>
        private static int GetEqualsRating(string key)
        {
            int rating = (int)(MidRating + ((3 * key.Length) / (decimal)4));
            if (rating <= MaxRating)
            {
                return rating;
            }
            return MaxRating;
        }

        /// <summary>
        /// Rates a prefix by how much of the longer string it covers, using the truncated integer
        /// percent minLen*100/maxLen.
        /// </summary>
        private static int GetStartsWithRating(string key, string word)
        {
            var maxLen = (key.Length > word.Length) ? key.Length : word.Length;
            var minLen = (maxLen > key.Length) ? key.Length : word.Length;
            var percent = (int)((minLen * 100) / (decimal)maxLen);
            int rate;
            if (minLen == 1)
            {
                rate = 1;
            }
            else if (percent >= 75)
            {
                // Here 3*minLen/maxLen is at least 2.25 and below 3, so this branch always gives
                // 14, as for 3 of 4 characters.
                rate = MidRating + (int)((3 * minLen) / (decimal)maxLen);
            }
            else if (percent >= 50)
            {
                // Here 2*minLen/maxLen is at least 1 and below 1.5, so this gives 11, as for 2 of
                // 4 characters.
                rate = MinRating + (int)((2 * minLen) / (decimal)maxLen);
            }
            else
            {
                // Below half, as for 2 of 5 characters (40 percent), the floor 10 applies.
                rate = MinRating;
            }

            if (rate > MaxRating)
            {
                rate = MaxRating;
            }
            return rate;
        }

        private static int GetContainsRating(string key, string word)
        {
            return 0;
        }



        /// <summary>
        /// Adds one group's per-goods values into the shared table; the lock is needed because
        /// every group's worker calls this at the same time. Once the state changes it stops and
        /// leaves the table partly filled.
        /// </summary>
        private static void FillRating(Dictionary<long, int> rating,
                                       Dictionary<long, int> ids,
                                       AsyncState sync,
                                       object fillLock)
        {
            foreach (long key in ids.Keys)
            {
                if (sync.IsModified())
                {
                    return;
                }

                lock (fillLock)
                {
                    if (!rating.ContainsKey(key))
                    {
                        rating.Add(key, 0);
                    }

                    rating[key] += ids[key];
                }
            }
        }

        public static Dictionary<long, int> ConcurByKeywords(KeywordsDictionary keys, Synonim[] keywords, AsyncState sync)
        {
            var result = new Dictionary<long, int>();
            // Null or empty keywords, or an empty dictionary, give an empty result without
            // starting any workers.
            if ((keywords == null) || (keywords.Length == 0))
            {
                return result;
            }

            if ((keys == null) || (keys.Count == 0))
            {
                return result;
            }

            var handles = new List<System.Threading.ManualResetEvent>();
            var rating = new Dictionary<long, int>();
            var ratingFillLock = new object();
            foreach (var keyword in keywords)
            {
                if (sync.IsModified())
                {
                    break;
                }

                var handle = new ManualResetEvent(false);
                handles.Add(handle);

                var callback = new AsyncCallback(ConcurWordCompleted);

                ConcurWordDelegate action = ConcurWord;
                // Every worker's callback closes over the same rating table and lock, which is why
                // FillRating must lock.
                ProcessIdsDelegate processIds = ids => FillRating(rating, ids, sync, ratingFillLock);
                // The event is passed as async state and set in the completion callback, which
                // also calls EndInvoke so worker exceptions are observed and traced there.
                action.BeginInvoke(keys, keyword, processIds, sync, callback, handle);
            }

            // Waits for the workers in start order; a state change stops the waiting, and the
            // check below then discards the partial table.
            var count = handles.Count;
            var handlesarr = new ManualResetEvent[count];
            handles.CopyTo(handlesarr, 0);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (sync.IsModified())
                    {
                        break;
                    }
                    handlesarr[i].WaitOne();
                }
            }

            if (sync.IsModified())
            {
                return result;
            }


            return ProcessRating(rating, sync);
        }

        /// <summary>
        /// Groups scores into bands of 50, rounding up, and keeps only the ids in the highest band.
        /// Example: scores 135, 120 and 60 fall in bands 3, 3 and 2, so the first two remain. A
        /// lower band met first is cleared when a higher one appears. If every score is 0, or there
        /// are none, the band stays 0 and the result is empty.
        /// </summary>
        private static Dictionary<long, int> ProcessRating(Dictionary<long, int> rating, AsyncState sync)
        {
            var result = new Dictionary<long, int>();

            var gang = 0;
            var bestResult = new Dictionary<long, int>();
            foreach (var key in rating)
            {
                if (sync.IsModified())
                {
                    return result;
                }

                var currentGang = (int)System.Math.Ceiling(key.Value / (decimal)50);
                if (gang > currentGang)
                {
                    continue;
                }

                if (gang < currentGang)
                {
                    bestResult.Clear();
                    gang = currentGang;
                }

                if (!bestResult.ContainsKey(key.Key))
                {
                    bestResult.Add(key.Key, 0);
                }

                if (bestResult[key.Key] < key.Value)
                {
                    bestResult[key.Key] = key.Value;
                }
            }

            if (gang == 0)
            {
                return result;
            }

            return bestResult;
        }

        /// <summary>
        /// EndInvoke must be called on the delegate instance that began the call, so it is
        /// recovered from the AsyncResult. Setting the event in finally means a worker that throws
        /// still releases the wait loop in ConcurByKeywords.
        /// </summary>
        static void ConcurWordCompleted(IAsyncResult ar)
        {
            var worker = (ConcurWordDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
            try
            {
                worker.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            finally
            {
                ((ManualResetEvent) ar.AsyncState).Set();
            }
        }
    }
}
