/*
 * A client's licence, held in the master database; IsDeleted marks one the repository lists apart
 * as deleted.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class License
{
    public int Id { get; set; }
    public int ClientId { get; set; }
    public LicensePlan Plan { get; set; }
    public LicenseBilling Billing { get; set; }
    public DateTime CreationTime { get; set; }
    public bool IsDeleted { get; set; }
}
