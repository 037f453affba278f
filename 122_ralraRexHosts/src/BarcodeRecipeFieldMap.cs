/*
 * Looks up a field by name in the list of names given at construction and returns the string at
 * the same position in a data array, throwing when no usable match exists.
 */
using System;
using ralraRex.MetaData.Server;

namespace ralraRex.Hosts
{
    public class BarcodeRecipeFieldMap
    {
        public BarcodeRecipeFieldMap(string[] fieldNames)
        {
            this._fieldNames = fieldNames;
        }

        private readonly string[] _fieldNames;

        public string GetField(string[] data, string fieldName)
        {
            for(int i = 0; i < _fieldNames.Length; i ++)
            {
                // A name whose index is past the end of data is skipped, and the search goes on to
                // any later duplicate of that name.
                if(_fieldNames[i] == fieldName && i < data.Length)
                {
                    return data[i];
                }
            }

            throw new ArgumentOutOfRangeException("fieldName");
        }
    }
}
