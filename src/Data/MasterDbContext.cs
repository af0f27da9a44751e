/*
 * Database context for data shared across tenants: it exposes only licences, maps them through
 * LicenseConfiguration and takes no tenant provider, so its tables are not per schema.
 */
using Microsoft.EntityFrameworkCore;
using Melrarex.Domain.Entities;
using Melrarex.Infrastructure.Data.Mappings;

namespace Melrarex.Infrastructure.Data;

public class MasterDbContext : DbContext
{
    public MasterDbContext(DbContextOptions<MasterDbContext> options) : base(options)
    {
    }

    public DbSet<License> Licenses { get; set; }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.ApplyConfiguration(new LicenseConfiguration());

        base.OnModelCreating(modelBuilder);
    }
}
