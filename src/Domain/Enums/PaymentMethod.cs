/*
 * How a transaction was paid; the tests expect unknown stored codes read as Cash.
 */
namespace Melrarex.Domain.Enums;

public enum PaymentMethod
{
    Cash,
    Check,
    Deposit,
    Transfer,
    DebitCard,
    CreditCard,
    BankSlip,
    Invoice,
    Interest,
    Pix
}
