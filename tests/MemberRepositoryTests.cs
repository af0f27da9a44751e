/*
 * Exercises the member repository on the member_tests database through a repository built per test
 * instance. The first test covers the plain lifecycle, and the second shows how IsDeleted
 * separates lookups by id or CPF from listing and counting.
 */
using Melrarex.Domain.Entities;
using Melrarex.Infrastructure.Repositories;

namespace BackEnd.Tests;

public class MemberRepositoryTests
{
    private readonly MemberRepository _members = new(TestDb.NewTenant("member_tests"));

    [Fact]
    public async Task CreatesUpdatesFindsListsCountsAndDeletesMembers()
    {
        var bruno = await _members.CreateAsync(new Member { Name = "Bruno", Cpf = "111" });
        var ana = await _members.CreateAsync(new Member { Name = "Ana", Cpf = "222" });
        bruno.Name = "Bruno Lima";
        await _members.UpdateAsync(bruno);

        Assert.Equal("Bruno Lima", (await _members.GetByIdAsync(bruno.Id))!.Name);
        Assert.Equal(ana.Id, (await _members.GetByCpfAsync("222"))!.Id);
        // Listing is by name, not by creation order: the member created second comes first.
        Assert.Equal(new[] { "Ana", "Bruno Lima" }, (await _members.GetAllAsync()).Select(m => m.Name));
        Assert.Equal(2, await _members.GetTotalMembersCountAsync());

        Assert.True(await _members.DeleteAsync(ana.Id));
        // Read with the second test, where a flagged member is still found by id, this expects
        // DeleteAsync to remove the row rather than set IsDeleted.
        Assert.Null(await _members.GetByIdAsync(ana.Id));
        Assert.Equal(1, await _members.GetTotalMembersCountAsync());
    }

    [Fact]
    public async Task SoftDeletedMembersAreFoundByIdAndCpfButLeftOutOfListAndCount()
    {
        await _members.CreateAsync(new Member { Name = "Carla", Cpf = "333" });
        var gone = await _members.CreateAsync(new Member { Name = "Davi", Cpf = "444", IsDeleted = true });

        Assert.Equal(gone.Id, (await _members.GetByCpfAsync("444"))!.Id);
        Assert.NotNull(await _members.GetByIdAsync(gone.Id));
        Assert.Equal(new[] { "Carla" }, (await _members.GetAllAsync()).Select(m => m.Name));
        Assert.Equal(new[] { "Davi" }, (await _members.GetDeletedAsync()).Select(m => m.Name));
        Assert.Equal(1, await _members.GetTotalMembersCountAsync());
        // An id 100 past the last created one matches no member, so the result is false.
        Assert.False(await _members.DeleteAsync(gone.Id + 100));
    }
}
