/*
 * Billing period of a licence; Monthly is the default value.
 */
namespace Melrarex.Domain.Enums;

public enum LicenseBilling
{
    Monthly,
    Annual
}
