/*
 * Expense total for one category; CategoryId is null for uncategorized expenses.
 */
namespace Melrarex.Domain.Entities;

public class CategoryExpenseQueryResult
{
    public int? CategoryId { get; set; }
    public string CategoryName { get; set; } = string.Empty;
    public decimal Amount { get; set; }
}
