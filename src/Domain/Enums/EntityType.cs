/*
 * Kind of record a ClientEvent refers to through its EntityId.
 */
namespace Melrarex.Domain.Enums;

public enum EntityType
{
    Transaction,
    BankAccount
}
