/*
 * Licence tiers; Basic is the default value for a new License.
 */
namespace Melrarex.Domain.Enums;

public enum LicensePlan
{
    Basic,
    Pro,
    Premium
}
