/*
 * Base of income and expense transactions. The tests expect reports to skip rows with a null
 * PaymentDate or IsDeleted set, and the stored Type to follow the subclass. Account is required;
 * Category is optional.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public abstract class Transaction
{
    public int Id { get; set; }
    public TransactionType Type { get; set; }
    public decimal Amount { get; set; }
    public PaymentMethod PaymentMethod { get; set; }
    public DateTime? PaymentDate { get; set; }
    public int? CategoryId { get; set; }
    public Category? Category { get; set; }
    public int AccountId { get; set; }
    public BankAccount Account { get; set; } = null!;
    public bool IsDeleted { get; set; }
}
