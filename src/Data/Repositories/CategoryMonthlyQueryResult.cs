/*
 * One category's total in one month; TransactionType is the enum as an int, 0 income, 1 expense.
 */
namespace Melrarex.Infrastructure.Data.Repositories;

public class CategoryMonthlyQueryResult
{
    public string CategoryName { get; set; } = string.Empty;
    public int TransactionType { get; set; }
    public int Month { get; set; }
    public decimal TotalAmount { get; set; }
}
