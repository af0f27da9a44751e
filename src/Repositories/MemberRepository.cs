/*
 * Creates, reads, updates and deletes Member rows through the tenant database context, and every
 * write saves at once. The listing and the count skip soft-deleted members, while the deleted list
 * returns only those, ordered by name. Lookups by CPF and id ignore IsDeleted. Deletion removes
 * the row.
 */
using Microsoft.EntityFrameworkCore;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Interfaces.Repositories;
using Melrarex.Infrastructure.Data;

namespace Melrarex.Infrastructure.Repositories
{
    public class MemberRepository : IMemberRepository
    {
        private readonly TenantDbContext _db;

        public MemberRepository(TenantDbContext db)
        {
            _db = db;
        }

        public async Task<Member?> GetByCpfAsync(string cpf)
        {
            // Matches the exact Cpf string, so a value formatted differently from the stored one
            // finds nothing. Soft-deleted members can still match.
            return await _db.Members.FirstOrDefaultAsync(m => m.Cpf == cpf);
        }
        public async Task<Member?> GetByIdAsync(int id)
        {
            return await _db.Members.FirstOrDefaultAsync(m => m.Id == id);
        }

        public async Task<List<Member>> GetAllAsync()
        {
            return await _db.Members.Where(m => m.IsDeleted == false).OrderBy(m => m.Name).ToListAsync();
        }
        public async Task<List<Member>> GetDeletedAsync()
        {
            // Placing OrderBy before Where still gives name order, because the whole query runs as
            // one statement.
            return await _db.Members.OrderBy(m => m.Name).Where(m => m.IsDeleted == true).ToListAsync();
        }
        public async Task<Member> CreateAsync(Member member)
        {
            _db.Members.Add(member);
            await _db.SaveChangesAsync();
            return member;
        }

        public async Task<Member> UpdateAsync(Member member)
        {
            // Update marks every column as modified and saves immediately.
            _db.Members.Update(member);
            await _db.SaveChangesAsync();
            return member;
        }

        public async Task<bool> DeleteAsync(int id)
        {
            // Returns false when the id is not found. Otherwise the row is removed physically, not
            // flagged as deleted.
            var member = await _db.Members.FindAsync(id);
            if (member == null) return false;

            _db.Members.Remove(member);
            await _db.SaveChangesAsync();
            return true;
        }

        public async Task<int> GetTotalMembersCountAsync()
        {
            // Counts only members whose IsDeleted is false, matching the rows GetAllAsync returns.
            return await _db.Members.CountAsync(m => m.IsDeleted == false);
        }
    }
}
