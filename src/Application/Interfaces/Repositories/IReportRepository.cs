/*
 * Declares the tenant report queries. Each of the six period methods takes a start and an end date
 * and returns one label-and-total row per group. The two annual methods take only a year and
 * return per-month rows, typed in the data-repository namespace.
 */
using Melrarex.Application.DTOs.Reports;
using Melrarex.Infrastructure.Data.Repositories;

namespace Melrarex.Application.Interfaces.Repositories;

public interface IReportRepository
{
    Task<IEnumerable<ReportGroupResult>> GetIncomesByCategoryAsync(DateTime startDate, DateTime endDate);
    Task<IEnumerable<ReportGroupResult>> GetIncomesByPaymentMethodAsync(DateTime startDate, DateTime endDate);
    Task<IEnumerable<ReportGroupResult>> GetExpensesByCategoryAsync(DateTime startDate, DateTime endDate);
    Task<IEnumerable<ReportGroupResult>> GetExpensesByPaymentMethodAsync(DateTime startDate, DateTime endDate);
    Task<IEnumerable<ReportGroupResult>> GetExpensesByAccountAsync(DateTime startDate, DateTime endDate);
    Task<IEnumerable<ReportGroupResult>> GetExpensesBySupplierAsync(DateTime startDate, DateTime endDate);
    Task<IEnumerable<CashFlowRawResult>> GetAnnualCashFlowAsync(int year);
    Task<IEnumerable<CategoryMonthlyQueryResult>> GetAnnualCashFlowByCategoryAsync(int year);
}
