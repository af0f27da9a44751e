/*
 * An EF Core context whose tables live in a database schema chosen per tenant. The schema name is
 * read once from the tenant provider when the context is created, and it becomes the default
 * schema when the model is built. The entity mappings in this assembly are then applied to that
 * model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Melrarex.Domain.Entities;

namespace Melrarex.Infrastructure.Data;

public class TenantDbContext : DbContext
{
    public string SchemaName { get; }

    public TenantDbContext(DbContextOptions<TenantDbContext> options,ITenantProvider tenantProvider ) : base(options)
    {
        // SchemaName is fixed for the life of the context and must be set before OnModelCreating
        // runs.
        SchemaName = tenantProvider.GetSchemaName();
    }

    public DbSet<Category> Categories { get; set; }
    public DbSet<Supplier> Suppliers { get; set; }
    public DbSet<User> Users { get; set; }
    public DbSet<Member> Members { get; set; }
    public DbSet<BankAccount> BankAccounts { get; set; }
    public DbSet<Transaction> Transactions { get; set; }
    public DbSet<ClientEvent> Events { get; set; }

    /// <summary>
    /// EF Core caches a built model by the key this factory produces. By default there is one model
    /// per context type, so OnModelCreating, and the schema it sets, would otherwise run only once.
    /// </summary>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        => optionsBuilder.ReplaceService<IModelCacheKeyFactory, TenantModelCacheKeyFactory>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.HasDefaultSchema(SchemaName);

        // This picks up every entity configuration class in the assembly, such as the bank account
        // and category mappings.
        modelBuilder.ApplyConfigurationsFromAssembly(typeof(TenantDbContext).Assembly);

        base.OnModelCreating(modelBuilder);
    }
}
