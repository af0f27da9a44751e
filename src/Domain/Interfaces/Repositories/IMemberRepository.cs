/*
 * Member storage operations. The lookups by CPF and by id can return null, and the tests expect
 * DeleteAsync to return false for an unknown id.
 */
using Melrarex.Domain.Entities;

namespace Melrarex.Domain.Interfaces.Repositories;

public interface IMemberRepository
{
    Task<Member?> GetByCpfAsync(string cpf);
    Task<Member?> GetByIdAsync(int id);
    Task<List<Member>> GetAllAsync();
    Task<List<Member>> GetDeletedAsync();
    Task<Member> CreateAsync(Member member);
    Task<Member> UpdateAsync(Member member);
    Task<bool> DeleteAsync(int id);
    Task<int> GetTotalMembersCountAsync();
}
