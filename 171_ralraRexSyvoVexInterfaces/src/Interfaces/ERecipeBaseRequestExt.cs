/*
 * Copies five request fields from one request to another. It rejects a null source or target
 * before any assignment, so a failed call leaves the target untouched.
 */
using System;

namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public static class ERecipeBaseRequestExt
    {
        public static void CopyBaseTo(this IERecipeBaseRequest f, IERecipeBaseRequest t)
        {
            if (f == null) throw new ArgumentNullException("f");
            if (t == null) throw new ArgumentNullException("t");
            t.RecipeSource = f.RecipeSource;
            t.PharmacyInfo = f.PharmacyInfo;
            t.SoftwareInfo = f.SoftwareInfo;
            t.RequestId = f.RequestId;
            t.ClientId = f.ClientId;
        }
    }
}
