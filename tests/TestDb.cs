using Microsoft.EntityFrameworkCore;
using Melrarex.Infrastructure.Data;
using Npgsql;

namespace BackEnd.Tests;

/// <summary>
/// Contexts on the server that with-postgres.sh starts; each test class names a database of its own.
/// </summary>
public static class TestDb
{
    public static DbContextOptions<T> Options<T>(string database) where T : DbContext
    {
        var connection = new NpgsqlConnectionStringBuilder(Environment.GetEnvironmentVariable("BACKEND_DB")
            ?? throw new InvalidOperationException("BACKEND_DB is not set: run the tests through with-postgres.sh"))
        {
            Database = database
        };
        return new DbContextOptionsBuilder<T>().UseNpgsql(connection.ConnectionString).Options;
    }

    public static TenantDbContext Tenant(string database, string schema = "tenant")
        => new(Options<TenantDbContext>(database), new FixedTenant(schema));

    /// <summary>
    /// Drops the database and creates it again with one tenant's tables.
    /// </summary>
    public static TenantDbContext NewTenant(string database)
    {
        var db = Tenant(database);
        db.Database.EnsureDeleted();
        db.Database.EnsureCreated();
        return db;
    }

    public static DateTime Utc(int month, int day, int year = 2026) => new(year, month, day, 0, 0, 0, DateTimeKind.Utc);
}
