/*
 * Actions on transactions and accounts; the tests expect unknown stored codes read back as
 * TransactionCreated.
 */
namespace Melrarex.Domain.Enums;

public enum ClientEventType
{
    TransactionCreated,
    TransactionUpdated,
    TransactionDeleted,
    TransactionRevert,
    TransactionPaid,
    BankAccountCreated,
    BankAccountUpdated,
    BankAccountDeleted,
    BankAccountReverted,
    BankAccountReconciled
}
