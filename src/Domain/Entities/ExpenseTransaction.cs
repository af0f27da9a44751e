/*
 * Transaction subtype for expenses; its Supplier link is optional, unlike Account.
 */
namespace Melrarex.Domain.Entities;

public class ExpenseTransaction : Transaction
{
    public int? SupplierId { get; set; }
    public Supplier? Supplier { get; set; }
}
