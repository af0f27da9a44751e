/*
 * Reads figures for financial reports from the tenant database. Each query is a no-tracking read
 * that skips soft-deleted rows. The balance total sums bank accounts. The three transaction
 * queries keep only transactions with a payment date, filter by that date's month and year, then
 * group by type, by month and type, or by category, and sum Amount per group. The methods share
 * only the injected context and need no call order.
 */
using Microsoft.EntityFrameworkCore;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;
using Melrarex.Domain.Interfaces.Repositories;
using Melrarex.Infrastructure.Data;

namespace Melrarex.Infrastructure.Repositories
{
    public class FinancialReportRepository : IFinancialReportRepository
    {
        private readonly TenantDbContext _db;

        public FinancialReportRepository(TenantDbContext db)
        {
            _db = db;
        }

        public async Task<decimal> GetTotalActiveBalanceAsync()
        {
            return await _db.BankAccounts
                .AsNoTracking()
                .Where(b => !b.IsDeleted)
                .SumAsync(b => b.Balance);
        }

        /// <summary>
        /// Agrupamento por Type (enum): somamos apenas os valores já efetivados
        /// (com data de pagamento) no mês e ano informados.
        /// </summary>
        public async Task<List<MonthlySumResult>> GetMonthlySumsAsync(int month, int year)
        {
            // Only types with at least one paid transaction in the month get an entry, so an
            // absent type means zero. Example: paid expenses of 100 and 50 plus one unpaid expense
            // in month 3 give a single Expense entry of 150.
            return await _db.Transactions
                .AsNoTracking()
                .Where(t =>
                    t.PaymentDate != null
                    && t.PaymentDate.Value.Month == month
                    && t.PaymentDate.Value.Year  == year
                    && !t.IsDeleted)
                .GroupBy(t => t.Type)
                .Select(g => new MonthlySumResult
                {
                    Type   = g.Key,
                    Amount = g.Sum(t => t.Amount)
                })
                .ToListAsync();
        }

        public async Task<List<AnnualFlowQueryResult>> GetAnnualFlowAsync(int year)
        {
            // Each distinct month and type pair becomes one entry, and months with no paid
            // transactions are simply missing. The null-forgiving operator in the grouping only
            // satisfies the nullability check, because the Where clause has already removed null
            // payment dates.
            return await _db.Transactions
                .AsNoTracking()
                .Where(t => t.PaymentDate != null && t.PaymentDate.Value.Year == year && !t.IsDeleted)
                .GroupBy(t => new { t.PaymentDate!.Value.Month, t.Type })
                .Select(g => new AnnualFlowQueryResult
                {
                    Month  = g.Key.Month,
                    Type   = g.Key.Type,
                    Amount = g.Sum(t => t.Amount)
                })
                .ToListAsync();
        }

        public async Task<List<CategoryExpenseQueryResult>> GetExpensesByCategoryAsync(int month, int year)
        {
            // Expenses without a Category are grouped under their CategoryId with the name "Sem
            // Categoria". Descending order on the summed Amount puts the largest category first.
            // Example: Food 300 and Rent 1200 come back as Rent, then Food.
            return await _db.Transactions
                .AsNoTracking()
                .Where(t =>
                    t.Type == TransactionType.Expense
                    && t.PaymentDate != null
                    && t.PaymentDate.Value.Month == month
                    && t.PaymentDate.Value.Year  == year
                    && !t.IsDeleted)
                .GroupBy(t => new { t.CategoryId, CategoryName = t.Category != null ? t.Category.Name : "Sem Categoria" })
                .Select(g => new CategoryExpenseQueryResult
                {
                    CategoryId   = g.Key.CategoryId,
                    CategoryName = g.Key.CategoryName,
                    Amount       = g.Sum(t => t.Amount)
                })
                .OrderByDescending(g => g.Amount)
                .ToListAsync();
        }
    }
}
