/*
 * One month of an annual cash flow: summed incomes and expenses.
 */
namespace Melrarex.Infrastructure.Data.Repositories;

public class CashFlowRawResult
{
    public int Month { get; set; }
    public decimal TotalIncome { get; set; }
    public decimal TotalExpense { get; set; }
}
