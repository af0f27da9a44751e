/*
 * Access roles of a user; the tests expect unknown stored codes read as Secretary.
 */
namespace Melrarex.Domain.Enums;

public enum UserRoles
{
    Owner,
    Treasurer,
    Secretary
}
