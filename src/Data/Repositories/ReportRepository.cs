/*
 * Builds the report aggregates as grouped sums over transactions, translated into SQL by EF Core.
 * Most queries keep one transaction type, keep only payment dates within inclusive bounds and drop
 * soft-deleted rows. They then group by a label and sum Amount per group. The annual queries
 * instead filter by year and group by month, with or without category and type.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Melrarex.Application.DTOs.Reports;
using Melrarex.Application.Interfaces.Repositories;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Repositories;

public class ReportRepository : IReportRepository
{
    private readonly TenantDbContext _db;
    public ReportRepository(TenantDbContext db) => _db = db;

    /// <summary>
    /// Returns one row per category name with the summed income. Rows with no payment date fail
    /// both comparisons and are left out.
    /// </summary>
    public async Task<IEnumerable<ReportGroupResult>> GetIncomesByCategoryAsync(DateTime startDate, DateTime endDate)
        => await _db.Transactions
            .Where(t => t.Type == TransactionType.Income && t.PaymentDate >= startDate && t.PaymentDate <= endDate && !t.IsDeleted)
            .GroupBy(t => t.Category.Name)
            .Select(g => new ReportGroupResult { Label = g.Key, TotalAmount = g.Sum(t => t.Amount) })
            .ToListAsync();

    /// <summary>
    /// The payment method key is turned into text with ToString to fill the string label.
    /// </summary>
    public async Task<IEnumerable<ReportGroupResult>> GetIncomesByPaymentMethodAsync(DateTime startDate, DateTime endDate)
        => await _db.Transactions
            .Where(t => t.Type == TransactionType.Income && t.PaymentDate >= startDate && t.PaymentDate <= endDate && !t.IsDeleted)
            .GroupBy(t => t.PaymentMethod)
            .Select(g => new ReportGroupResult { Label = g.Key.ToString(), TotalAmount = g.Sum(t => t.Amount) })
            .ToListAsync();

    public async Task<IEnumerable<ReportGroupResult>> GetExpensesByCategoryAsync(DateTime startDate, DateTime endDate)
        => await _db.Transactions
            .Where(t => t.Type == TransactionType.Expense && t.PaymentDate >= startDate && t.PaymentDate <= endDate && !t.IsDeleted)
            .GroupBy(t => t.Category.Name)
            .Select(g => new ReportGroupResult { Label = g.Key, TotalAmount = g.Sum(t => t.Amount) })
            .ToListAsync();

    public async Task<IEnumerable<ReportGroupResult>> GetExpensesByPaymentMethodAsync(DateTime startDate, DateTime endDate)
        => await _db.Transactions
            .Where(t => t.Type == TransactionType.Expense && t.PaymentDate >= startDate && t.PaymentDate <= endDate && !t.IsDeleted)
            .GroupBy(t => t.PaymentMethod)
            .Select(g => new ReportGroupResult { Label = g.Key.ToString(), TotalAmount = g.Sum(t => t.Amount) })
            .ToListAsync();

    /// <summary>
    /// The label is the account name, so two accounts with the same name fall into one group.
    /// </summary>
    public async Task<IEnumerable<ReportGroupResult>> GetExpensesByAccountAsync(DateTime startDate, DateTime endDate)
        => await _db.Transactions
            .Where(t => t.Type == TransactionType.Expense && t.PaymentDate >= startDate && t.PaymentDate <= endDate && !t.IsDeleted)
            .GroupBy(t => t.Account.Name)
            .Select(g => new ReportGroupResult { Label = g.Key, TotalAmount = g.Sum(t => t.Amount) })
            .ToListAsync();

    /// <summary>
    /// OfType already limits the rows to expense transactions, so no Type check is needed.
    /// Transactions whose supplier name comes back null are grouped under the fallback label "Sem
    /// Fornecedor".
    /// </summary>
    public async Task<IEnumerable<ReportGroupResult>> GetExpensesBySupplierAsync(DateTime startDate, DateTime endDate)
        => await _db.Transactions
            .OfType<ExpenseTransaction>()
            .Where(et => et.PaymentDate >= startDate && et.PaymentDate <= endDate && !et.IsDeleted)
            .GroupBy(et => et.Supplier.Name)
            .Select(g => new ReportGroupResult { Label = g.Key ?? "Sem Fornecedor", TotalAmount = g.Sum(et => et.Amount) })
            .ToListAsync();

    /// <summary>
    /// Returns one row per month that has transactions, sorted by month, with income and expense
    /// summed separately inside each month. For example, March with incomes of 100 and an expense
    /// of 40 gives Month 3, TotalIncome 100, TotalExpense 40. Months with no transactions produce
    /// no row.
    /// </summary>
    public async Task<IEnumerable<CashFlowRawResult>> GetAnnualCashFlowAsync(int year)
        => await _db.Transactions
            .Where(t => t.PaymentDate != null && t.PaymentDate.Value.Year == year && !t.IsDeleted)
            .GroupBy(t => t.PaymentDate!.Value.Month)
            .Select(g => new CashFlowRawResult
            {
                Month = g.Key,
                TotalIncome = g.Where(t => t.Type == TransactionType.Income).Sum(t => t.Amount),
                TotalExpense = g.Where(t => t.Type == TransactionType.Expense).Sum(t => t.Amount),
            })
            .OrderBy(r => r.Month)
            .ToListAsync();

    /// <summary>
    /// Groups by category, transaction type and month together. Transactions without a category
    /// fall under "Sem Categoria", and the type is returned as its integer value. The result is not
    /// ordered.
    /// </summary>
    public async Task<IEnumerable<CategoryMonthlyQueryResult>> GetAnnualCashFlowByCategoryAsync(int year)
        => await _db.Transactions
            .Where(t => t.PaymentDate != null && t.PaymentDate.Value.Year == year && !t.IsDeleted)
            .GroupBy(t => new { CategoryName = t.Category != null ? t.Category.Name : "Sem Categoria", t.Type, Month = t.PaymentDate!.Value.Month })
            .Select(g => new CategoryMonthlyQueryResult
            {
                CategoryName = g.Key.CategoryName,
                TransactionType = (int)g.Key.Type,
                Month = g.Key.Month,
                TotalAmount = g.Sum(t => t.Amount),
            })
            .ToListAsync();
}
