/*
 * Runs the licence repository through create, list, lookup, update and delete on a recreated
 * license_tests database. It reads back through a second context, so the checks see stored rows
 * rather than the first context's tracked objects.
 */
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;
using Melrarex.Infrastructure.Data;
using Melrarex.Infrastructure.Repositories;

namespace BackEnd.Tests;

public class LicenseRepositoryTests
{
    [Fact]
    public async Task CreatesListsFindsUpdatesAndDeletesLicences()
    {
        var db = new MasterDbContext(TestDb.Options<MasterDbContext>("license_tests"));
        db.Database.EnsureDeleted();
        db.Database.EnsureCreated();
        var licenses = new LicenseRepository(db);
        var older = await licenses.CreateAsync(new License { ClientId = 7, Plan = LicensePlan.Basic, CreationTime = TestDb.Utc(1, 1) });
        var newer = await licenses.CreateAsync(new License { ClientId = 7, Plan = LicensePlan.Pro, CreationTime = TestDb.Utc(6, 1) });
        var other = await licenses.CreateAsync(new License { ClientId = 8, CreationTime = TestDb.Utc(3, 1) });

        // Listing is newest CreationTime first: June, then March, then January.
        Assert.Equal(new[] { newer.Id, other.Id, older.Id }, (await licenses.GetAllAsync()).Select(l => l.Id));
        Assert.Equal(new[] { newer.Id, older.Id }, (await licenses.GetByClientIdAsync(7)).Select(l => l.Id));

        older.IsDeleted = true;
        older.Billing = LicenseBilling.Monthly;
        await licenses.UpdateAsync(older);
        var reread = new LicenseRepository(new MasterDbContext(TestDb.Options<MasterDbContext>("license_tests")));
        // The licence flagged IsDeleted is still found by id and carries the updated values.
        var stored = await reread.GetByIdAsync(older.Id);
        Assert.Equal((LicensePlan.Basic, LicenseBilling.Monthly), (stored!.Plan, stored.Billing));
        Assert.Equal(new[] { older.Id }, (await reread.GetDeletedAsync()).Select(l => l.Id));
        // GetAllAsync leaves out the flagged licence but keeps the newest-first order.
        Assert.Equal(new[] { newer.Id, other.Id }, (await reread.GetAllAsync()).Select(l => l.Id));

        Assert.True(await licenses.DeleteAsync(other.Id));
        // Deleting the same id again matches nothing and returns false.
        Assert.False(await licenses.DeleteAsync(other.Id));
        // Unlike the soft-deleted licence above, this one is no longer found by id, even by the
        // separate context that listed it earlier.
        Assert.Null(await reread.GetByIdAsync(other.Id));
    }
}
