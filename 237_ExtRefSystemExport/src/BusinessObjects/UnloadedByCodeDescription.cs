/*
 * Maps UnloadedByCode values to Russian labels and parses stored text back into the enum.
 * Instances serve as list items that compare equal by code type.
 */
using System;


namespace ExtRefSystemExport.BusinessObjects
{
	/// <summary>
	/// Description of UnloadedByCodeDescription.
	/// </summary>
	public class UnloadedByCodeDescription
	{
        public static UnloadedByCode GetCodeType(string code)
        {
        	Array arr = Enum.GetValues(typeof(UnloadedByCode));
			foreach (UnloadedByCode item in arr) 
			{
				// Both sides are lowercased, so case does not matter. A null code throws, and text
				// that matches no member falls back to MaxCode.
				if(item.ToString().ToLower() == code.ToLower())
				{
				    return item;
				}
			}
			return UnloadedByCode.MaxCode;
        }

        private UnloadedByCode codeType;
        public UnloadedByCode CodeType
        {
            get { return codeType;}
        }

        private string description;

        public string Description
        {
            get { return description; }
        }
        public UnloadedByCodeDescription(UnloadedByCode codeType)
		{
            this.codeType = codeType;
            // Members other than AllCode and MaxCode leave the description null, so ToString then
            // returns null.
            switch(CodeType)
            {
                case UnloadedByCode.AllCode:
                    description = "Выгружать для всех кодов";
                    break;
                case UnloadedByCode.MaxCode:
                    description = "Выгружать для кода с максимальным номером";
                    break;
            }
        }

        public override string ToString()
        {
            return description;
        }

        public override bool Equals(System.Object obj)
		{
			UnloadedByCodeDescription ud = obj as UnloadedByCodeDescription;
			if(ud != null)
			{
			    // Equality depends only on the code type. Any other kind of object goes to the
			    // base reference comparison.
			    return ud.CodeType == CodeType;
			}
			return base.Equals(obj);
		}

        public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
