/*
 * Kinds of bank account; the tests expect unknown stored codes read as Others.
 */
namespace Melrarex.Domain.Enums;

public enum AccountType
{
    Checking,
    Savings,
    Physical,
    Others
}
