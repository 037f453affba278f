using System;
using System.Collections.Generic;
using System.Linq;


namespace ExtRefSystemExport.BusinessObjects
{
	public class SimilarityAlgorithm
	{
		/// <summary>
	    /// Calculates a similarity percentage between the etalon
	    /// array and candidate array
        /// similar to http://www.catalysoft.com/articles/StrikeAMatch.html
	    /// </summary>
	    /// <param name="etalonLetterPairs">string[] to check candidates for</param>
	    /// <param name="candidateLetterPairs">string[] of candidates to check</param>
	    /// <returns>double percentage of similiarity (max of 100.0)</returns>
		public static double DiceCoefficient(string[] etalonLetterPairs, string[] candidateLetterPairs)
	    {
	        var intersection = 0;
	        
	        var unionLength = etalonLetterPairs.Length + candidateLetterPairs.Length;

	        for(var i = 0; i < etalonLetterPairs.Length; i++)
	        {
	            for(var j = 0; j < candidateLetterPairs.Length; j++)
	            {
	                if(candidateLetterPairs[j] != null && etalonLetterPairs[i] == candidateLetterPairs[j])
	                {
	                    intersection++;
	                    candidateLetterPairs[j] = null;
	                    break;
	                }
	            }
	        }

			// principle is 2x the number in common / total count
			// we can't get more than length so no need to calc percentage
			return (2.0 * intersection) / unionLength * 100.0;
	    }

	    /// <summary>
	    /// Splits a word into an array of letter pairs by
	    /// spliting the string as an array of words then on
	    /// each word
	    /// </summary>
	    /// <param name="words">the words to split</param>
	    /// <returns>string[] of pairs</returns>
	    public static string[] WordLetterPairs(string[] words)
	    {
	        var pairs = new List<string>();

			int intVal;
	        foreach(var word in words)
			{
				// Whole-number words are kept as a single token instead of letter pairs, so
				// numbers match only exactly.
				if(int.TryParse(word, out intVal))
				{
					pairs.Add(word);
				}
				else
				{
					var newPairs = LetterPairs(word);
		            
		            foreach(var pair in newPairs)
		            {
		                pairs.Add(pair);
		            }
				}
	        }

	        return pairs.ToArray();
	    }

	    /// <summary>
	    /// Produces a string[] of letter pairs for a
	    /// given string
	    /// </summary>
	    /// <param name="word">The word to find letter pairs for</param>
	    /// <returns>string[] of letter pairs</returns>
	    private static string[] LetterPairs(string word)
		{
	        
	        // A one-letter word gives no pairs; an empty word makes the length -1 and the array
	        // allocation throws.
	        var numPairs = word.Length - 1;
			
	        // don't forget to initialize!!
	        var pairs = new string[numPairs];

	        for(var i = 0; i < numPairs; i++)
			{
	            pairs[i] = word.Substring(i,2).ToLower();
	        }

			return pairs;
	    }
	}
}
