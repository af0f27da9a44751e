/*
 * A user record holding only its access role, ProfileAccess.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class User
{
    public int Id { get; set; }
    public UserRoles ProfileAccess { get; set; }
}
