// Stand-in for EntityFramework.Utilities' EFBatchOperation: batch operations on one set of a context.
using System.Data.Entity;

namespace EntityFramework.Utilities
{
    public static class EFBatchOperation
    {
        public static EFBatchOperation<TContext, T> For<TContext, T>(TContext context, IDbSet<T> set)
            where TContext : DbContext
            where T : class
        {
            return new EFBatchOperation<TContext, T>(context);
        }
    }
}
