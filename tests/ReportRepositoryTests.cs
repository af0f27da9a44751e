/*
 * Checks grouping, inclusive date bounds, exclusions and the annual cash flow of the report
 * repository. Two helpers fill in a default category, account and payment method. The shared
 * accounts, categories and supplier are fields, so each save attaches the same instances and they
 * are inserted once, with the first graph that reaches them. xUnit builds a new instance per test,
 * so these objects and the context start fresh each time.
 */
using Melrarex.Application.DTOs.Reports;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;
using Melrarex.Infrastructure.Data;
using Melrarex.Infrastructure.Data.Repositories;

namespace BackEnd.Tests;

public class ReportRepositoryTests
{
    private readonly TenantDbContext _db = TestDb.NewTenant("report_tests");
    private readonly ReportRepository _reports;
    private readonly BankAccount _cash = new() { Name = "Caixa", Type = AccountType.Physical };
    private readonly BankAccount _bank = new() { Name = "Banco", Type = AccountType.Checking };
    private readonly Category _tithes = new() { Name = "Dízimos", Type = CategoryType.Income };
    private readonly Category _offerings = new() { Name = "Ofertas", Type = CategoryType.Income };
    private readonly Category _power = new() { Name = "Luz", Type = CategoryType.Expense };
    private readonly Category _water = new() { Name = "Água", Type = CategoryType.Expense };
    private readonly Supplier _utility = new() { Name = "Enel" };

    public ReportRepositoryTests() => _reports = new ReportRepository(_db);

    /// <summary>
    /// Incomes default to the first income category, Pix and the cash account; a null category also
    /// falls back, so no income here is uncategorized.
    /// </summary>
    private IncomeTransaction Income(decimal amount, DateTime? date, Category? category = null, PaymentMethod method = PaymentMethod.Pix)
        => new() { Amount = amount, PaymentDate = date, Category = category ?? _tithes, PaymentMethod = method, Account = _cash };

    /// <summary>
    /// Expenses keep a null category as given and default to the checking account.
    /// </summary>
    private ExpenseTransaction Expense(decimal amount, DateTime? date, Category? category, Supplier? supplier = null,
        PaymentMethod method = PaymentMethod.Pix, BankAccount? account = null)
        => new() { Amount = amount, PaymentDate = date, Category = category, Supplier = supplier, PaymentMethod = method, Account = account ?? _bank };

    private async Task SaveAsync(params Transaction[] transactions)
    {
        _db.Transactions.AddRange(transactions);
        await _db.SaveChangesAsync();
    }

    /// <summary>
    /// ToDictionary throws on a repeated label, so each check also requires exactly one row per
    /// group.
    /// </summary>
    private static Dictionary<string, decimal> Totals(IEnumerable<ReportGroupResult> rows)
        => rows.ToDictionary(r => r.Label, r => r.TotalAmount);

    [Fact]
    public async Task PeriodReportsSumIncomesAndExpensesPerGroup()
    {
        // Incomes: first category 100 + 50, second 40; Pix 100 + 40, Cash 50. Expenses: the
        // checking account holds 30 + 5 and cash 20; the supplier takes 30 + 20 and the unsupplied
        // 5 goes under the fallback label.
        await SaveAsync(
            Income(100m, TestDb.Utc(1, 10)),
            Income(50m, TestDb.Utc(1, 12), method: PaymentMethod.Cash),
            Income(40m, TestDb.Utc(1, 20), _offerings),
            Expense(30m, TestDb.Utc(1, 5), _power, _utility),
            Expense(20m, TestDb.Utc(1, 6), _water, _utility, PaymentMethod.Cash, _cash),
            Expense(5m, TestDb.Utc(1, 7), _water, method: PaymentMethod.Cash));
        DateTime from = TestDb.Utc(1, 1), to = TestDb.Utc(1, 31);

        Assert.Equal(new Dictionary<string, decimal> { ["Dízimos"] = 150m, ["Ofertas"] = 40m },
            Totals(await _reports.GetIncomesByCategoryAsync(from, to)));
        // Payment methods are labelled with their enum member names.
        Assert.Equal(new Dictionary<string, decimal> { ["Pix"] = 140m, ["Cash"] = 50m },
            Totals(await _reports.GetIncomesByPaymentMethodAsync(from, to)));
        Assert.Equal(new Dictionary<string, decimal> { ["Luz"] = 30m, ["Água"] = 25m },
            Totals(await _reports.GetExpensesByCategoryAsync(from, to)));
        Assert.Equal(new Dictionary<string, decimal> { ["Pix"] = 30m, ["Cash"] = 25m },
            Totals(await _reports.GetExpensesByPaymentMethodAsync(from, to)));
        Assert.Equal(new Dictionary<string, decimal> { ["Banco"] = 35m, ["Caixa"] = 20m },
            Totals(await _reports.GetExpensesByAccountAsync(from, to)));
        Assert.Equal(new Dictionary<string, decimal> { ["Enel"] = 50m, ["Sem Fornecedor"] = 5m },
            Totals(await _reports.GetExpensesBySupplierAsync(from, to)));
    }

    [Fact]
    public async Task PeriodBoundsAreInclusiveAndUnpaidOrDeletedRowsAreLeftOut()
    {
        // to is midnight on 31 March and the bounds are compared to the tick, so a payment later
        // that day would fall outside.
        DateTime from = TestDb.Utc(3, 1), to = TestDb.Utc(3, 31);
        var deleted = Income(1000m, TestDb.Utc(3, 15));
        deleted.IsDeleted = true;
        await SaveAsync(
            Income(1m, from), Income(2m, to), Income(4m, from.AddTicks(-10)), Income(8m, to.AddTicks(10)),
            Income(16m, null), deleted,
            Expense(1m, from, _power, _utility), Expense(2m, to, _power, _utility), Expense(4m, null, _power, _utility));

        // Only 1 + 2 remain: the rows 10 ticks outside each bound, the undated 16 and the deleted
        // 1000 are dropped.
        Assert.Equal(3m, Assert.Single(await _reports.GetIncomesByCategoryAsync(from, to)).TotalAmount);
        Assert.Equal(3m, Assert.Single(await _reports.GetExpensesBySupplierAsync(from, to)).TotalAmount);
    }

    [Fact]
    public async Task AnnualCashFlowSumsEachMonthAndEachCategoryAndMonth()
    {
        var deleted = Expense(500m, TestDb.Utc(1, 9), _power);
        deleted.IsDeleted = true;
        await SaveAsync(
            Income(100m, TestDb.Utc(1, 10)), Expense(30m, TestDb.Utc(1, 11), _power),
            Income(40m, TestDb.Utc(3, 1)), Expense(10m, TestDb.Utc(3, 2), null), Expense(5m, TestDb.Utc(3, 3), null),
            Income(900m, TestDb.Utc(1, 10, 2025)), Income(900m, null), deleted);

        // Month 1 gives 100 income and 30 expense; month 3 gives 40 and 10 + 5 = 15. The 2025 and
        // undated incomes and the deleted 500 are dropped, and February, having no rows, gets no
        // entry.
        var flow = await _reports.GetAnnualCashFlowAsync(2026);
        // Compared in returned order, so the months must come ascending.
        Assert.Equal(new[] { (1, 100m, 30m), (3, 40m, 15m) }, flow.Select(r => (r.Month, r.TotalIncome, r.TotalExpense)));

        var byCategory = await _reports.GetAnnualCashFlowByCategoryAsync(2026);
        // TransactionType arrives as an int, 0 income and 1 expense; the two uncategorized March
        // expenses share one fallback row of 15. Order() frees this check from the returned order.
        Assert.Equal(
            new[] { ("Dízimos", 0, 1, 100m), ("Dízimos", 0, 3, 40m), ("Luz", 1, 1, 30m), ("Sem Categoria", 1, 3, 15m) },
            byCategory.Select(r => (r.CategoryName, r.TransactionType, r.Month, r.TotalAmount)).Order());
    }
}
