using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Melrarex.Infrastructure.Data;

/// <summary>
/// Keys the cached model on the tenant's schema, so each schema gets a model of its own.
/// </summary>
public class TenantModelCacheKeyFactory : IModelCacheKeyFactory
{
    public object Create(DbContext context, bool designTime)
        => (context.GetType(), ((TenantDbContext)context).SchemaName, designTime);
}
