/*
 * Creates, reads, updates and deletes License rows through the master database context, and every
 * write saves at once. The full listing hides soft-deleted licenses, and a separate query returns
 * only those. Lookups by id and by client do not filter on IsDeleted. Deletion removes the row
 * itself.
 */
using Microsoft.EntityFrameworkCore;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Interfaces.Repositories;
using Melrarex.Infrastructure.Data;

namespace Melrarex.Infrastructure.Repositories
{
    public class LicenseRepository : ILicenseRepository
    {
        private readonly MasterDbContext _db;

        public LicenseRepository(MasterDbContext db)
        {
            _db = db;
        }

        public async Task<License> CreateAsync(License license)
        {
            // The same instance is returned after saving, so any store-generated values set by the
            // save are visible to the caller.
            _db.Licenses.Add(license);
            await _db.SaveChangesAsync();
            return license;
        }

        public async Task<List<License>> GetAllAsync()
        {
            return await _db.Licenses
                .Where(l => !l.IsDeleted)
                .OrderByDescending(l => l.CreationTime)
                .ToListAsync();
        }

        public async Task<License?> GetByIdAsync(int id)
        {
            // Has no IsDeleted filter, so a soft-deleted license is still returned.
            return await _db.Licenses.FirstOrDefaultAsync(l => l.Id == id);
        }

        public async Task<IEnumerable<License>> GetByClientIdAsync(int clientId)
        {
            // Includes soft-deleted licenses and orders them newest first.
            return await _db.Licenses
                .Where(l => l.ClientId == clientId)
                .OrderByDescending(l => l.CreationTime)
                .ToListAsync();
        }

        public async Task<License> UpdateAsync(License license)
        {
            // Update marks the whole entity as modified, so every mapped column is written, not
            // only the changed ones.
            _db.Licenses.Update(license);
            await _db.SaveChangesAsync();
            return license;
        }

        public async Task<List<License>> GetDeletedAsync()
        {
            return await _db.Licenses.Where(c => c.IsDeleted == true).ToListAsync();
        }

        public async Task<bool> DeleteAsync(int id)
        {
            // FindAsync checks already-tracked entities before querying. It returns false when no
            // row has the id. Remove deletes the row physically instead of setting IsDeleted.
            var license = await _db.Licenses.FindAsync(id);
            if (license == null) return false;

            _db.Licenses.Remove(license);
            await _db.SaveChangesAsync();
            return true;
        }
    }
}
