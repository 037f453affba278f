// Stand-in for EntityFramework.Utilities' UpdateSpecification<T>: the columns an UpdateAll writes.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace EntityFramework.Utilities
{
    public class UpdateSpecification<T>
    {
        internal List<string> PropertyNames { get; } = new List<string>();

        public UpdateSpecification<T> ColumnsToUpdate(params Expression<Func<T, object>>[] properties)
        {
            foreach (var property in properties)
            {
                Expression body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
                var member = body as MemberExpression;
                if (member == null)
                    throw new ArgumentException("A column must be a property of the entity: " + property);
                PropertyNames.Add(member.Member.Name);
            }
            return this;
        }
    }
}
