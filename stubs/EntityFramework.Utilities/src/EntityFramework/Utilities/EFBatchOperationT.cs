// Stand-in for EntityFramework.Utilities' EFBatchOperation<TContext, T>: UpdateAll writes the named columns
// of detached entities, batchSize rows per SaveChanges, through the context itself.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace EntityFramework.Utilities
{
    public class EFBatchOperation<TContext, T>
        where TContext : DbContext
        where T : class
    {
        private readonly TContext _context;

        internal EFBatchOperation(TContext context)
        {
            _context = context;
        }

        public void UpdateAll(IEnumerable<T> items, Func<UpdateSpecification<T>, UpdateSpecification<T>> updateSpecification, int? batchSize = null)
        {
            List<string> columns = updateSpecification(new UpdateSpecification<T>()).PropertyNames;
            List<T> all = items.ToList();
            int size = batchSize.GetValueOrDefault() > 0 ? batchSize.Value : Math.Max(all.Count, 1);
            bool validate = _context.Configuration.ValidateOnSaveEnabled;
            _context.Configuration.ValidateOnSaveEnabled = false;
            try
            {
                for (int start = 0; start < all.Count; start += size)
                {
                    var entries = all.Skip(start).Take(size).Select(_context.Entry).ToList();
                    foreach (var entry in entries)
                    {
                        if (entry.State == EntityState.Detached)
                            _context.Set<T>().Attach(entry.Entity);
                        foreach (string column in columns)
                            entry.Property(column).IsModified = true;
                    }
                    _context.SaveChanges();
                    // Unlike the library, which updates through SQL without touching tracking,
                    // this stub detaches every entry of the batch after saving, even entities the
                    // context tracked before the call.
                    foreach (var entry in entries)
                        entry.State = EntityState.Detached;
                }
            }
            finally
            {
                _context.Configuration.ValidateOnSaveEnabled = validate;
            }
        }
    }
}
