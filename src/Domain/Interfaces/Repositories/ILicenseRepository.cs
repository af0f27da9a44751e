/*
 * Licence storage operations. GetByIdAsync returns null when no licence matches, and DeleteAsync's
 * bool reports whether a licence was removed.
 */
using Melrarex.Domain.Entities;

namespace Melrarex.Domain.Interfaces.Repositories;

public interface ILicenseRepository
{
    Task<License> CreateAsync(License license);
    Task<List<License>> GetAllAsync();
    Task<License?> GetByIdAsync(int id);
    Task<IEnumerable<License>> GetByClientIdAsync(int clientId);
    Task<License> UpdateAsync(License license);
    Task<List<License>> GetDeletedAsync();
    Task<bool> DeleteAsync(int id);
}
