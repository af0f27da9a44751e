using Melrarex.Infrastructure.Data;

namespace BackEnd.Tests;

public class FixedTenant(string schema) : ITenantProvider
{
    public string GetSchemaName() => schema;
}
