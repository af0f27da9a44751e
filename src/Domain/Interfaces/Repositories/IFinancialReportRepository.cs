/*
 * Financial summary queries over a tenant's data: one balance total, and lists of per-type or
 * per-category sums. The month-based methods take the month before the year.
 */
using Melrarex.Domain.Entities;

namespace Melrarex.Domain.Interfaces.Repositories;

public interface IFinancialReportRepository
{
    Task<decimal> GetTotalActiveBalanceAsync();
    Task<List<MonthlySumResult>> GetMonthlySumsAsync(int month, int year);
    Task<List<AnnualFlowQueryResult>> GetAnnualFlowAsync(int year);
    Task<List<CategoryExpenseQueryResult>> GetExpensesByCategoryAsync(int month, int year);
}
