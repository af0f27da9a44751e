using Melrarex.Infrastructure.Data;

namespace BackEnd.Example;

/// <summary>
/// The caller's tenant resolution: this example keeps one organisation in the "example" schema.
/// </summary>
public class ExampleTenant : ITenantProvider
{
    public string GetSchemaName() => "example";
}
