/*
 * Checks the four financial report queries against one tenant seeded so that each exclusion rule
 * shows in the totals. The seed holds a deleted account, a deleted expense, an undated expense,
 * one from 2025 and one in March beside the February rows. The expected sums treat the
 * two-argument test dates as 2026.
 */
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;
using Melrarex.Infrastructure.Data;
using Melrarex.Infrastructure.Repositories;

namespace BackEnd.Tests;

public class FinancialReportRepositoryTests
{
    private readonly TenantDbContext _db = TestDb.NewTenant("financial_report_tests");

    [Fact]
    public async Task ReportsBalanceMonthlySumsAnnualFlowAndExpensesByCategory()
    {
        var bank = new BankAccount { Name = "Banco", Balance = 100m };
        var power = new Category { Name = "Luz", Type = CategoryType.Expense };
        // Status is left false on all three accounts, yet the expected total of 100 + 50 = 150
        // counts both undeleted ones, so only IsDeleted decides.
        _db.BankAccounts.AddRange(bank, new BankAccount { Name = "Caixa", Balance = 50m },
            new BankAccount { Name = "Antiga", Balance = 1000m, IsDeleted = true });
        _db.Transactions.AddRange(
            new IncomeTransaction { Amount = 200m, PaymentDate = TestDb.Utc(2, 3), Account = bank },
            new ExpenseTransaction { Amount = 30m, PaymentDate = TestDb.Utc(2, 4), Account = bank, Category = power },
            new ExpenseTransaction { Amount = 20m, PaymentDate = TestDb.Utc(2, 5), Account = bank, Category = power },
            new ExpenseTransaction { Amount = 15m, PaymentDate = TestDb.Utc(2, 6), Account = bank },
            new ExpenseTransaction { Amount = 7m, PaymentDate = TestDb.Utc(3, 1), Account = bank },
            new ExpenseTransaction { Amount = 90m, PaymentDate = TestDb.Utc(2, 7), Account = bank, IsDeleted = true },
            new ExpenseTransaction { Amount = 80m, PaymentDate = null, Account = bank },
            new ExpenseTransaction { Amount = 70m, PaymentDate = TestDb.Utc(2, 7, 2025), Account = bank });
        await _db.SaveChangesAsync();
        var reports = new FinancialReportRepository(_db);

        Assert.Equal(150m, await reports.GetTotalActiveBalanceAsync());
        // February 2026 expenses are 30 + 20 + 15 = 65; the 7 falls in March, the 90 is deleted,
        // the 80 has no date and the 70 is in 2025.
        Assert.Equal(new[] { (TransactionType.Income, 200m), (TransactionType.Expense, 65m) },
            (await reports.GetMonthlySumsAsync(2, 2026)).Select(r => (r.Type, r.Amount)).OrderBy(r => r.Type));
        // Order() sorts the tuples by month, then type, so this check does not depend on the order
        // the repository returns.
        Assert.Equal(new[] { (2, TransactionType.Income, 200m), (2, TransactionType.Expense, 65m), (3, TransactionType.Expense, 7m) },
            (await reports.GetAnnualFlowAsync(2026)).Select(r => (r.Month, r.Type, r.Amount)).Order());
        // Compared in returned order: the category's 30 + 20 = 50 comes first, then the
        // uncategorized 15 under a null id and the fallback label.
        Assert.Equal(new[] { ((int?)power.Id, "Luz", 50m), (null, "Sem Categoria", 15m) },
            (await reports.GetExpensesByCategoryAsync(2, 2026)).Select(r => (r.CategoryId, r.CategoryName, r.Amount)));
    }
}
