namespace Melrarex.Infrastructure.Data;

/// <summary>
/// Resolves the current tenant's database schema. The library's caller supplies the implementation.
/// </summary>
public interface ITenantProvider
{
    string GetSchemaName();
}
