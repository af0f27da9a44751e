/*
 * Income or expense, stored and reported as the ints 0 and 1.
 */
namespace Melrarex.Domain.Enums;

public enum TransactionType
{
    Income,
    Expense
}
