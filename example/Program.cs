/*
 * Wires the library the way a host would: a tenant context whose schema comes from ExampleTenant
 * and a master context, both on one connection. Seed rows go in dependency order. Accounts,
 * categories and the supplier come first, then the member, whose returned instance the incomes
 * link to, then the transactions. A licence goes to master. Every query then reads the January and
 * February 2026 rows seeded here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using BackEnd.Example;
using Melrarex.Application.DTOs.Reports;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;
using Melrarex.Infrastructure.Data;
using Melrarex.Infrastructure.Data.Repositories;
using Melrarex.Infrastructure.Repositories;

// Builds both contexts on the database that with-postgres.sh sets, creates their tables, enters a few
// records and prints what each repository returns, one line a row.
var connection = Environment.GetEnvironmentVariable("BACKEND_DB")
    ?? throw new InvalidOperationException("BACKEND_DB is not set: run this through with-postgres.sh");
var master = new MasterDbContext(new DbContextOptionsBuilder<MasterDbContext>().UseNpgsql(connection).Options);
var tenant = new TenantDbContext(new DbContextOptionsBuilder<TenantDbContext>().UseNpgsql(connection).Options, new ExampleTenant());
// CreateTables expects the database to exist already and only adds the tables of each context's
// model to it.
master.GetService<IRelationalDatabaseCreator>().CreateTables();
tenant.GetService<IRelationalDatabaseCreator>().CreateTables();

var cash = new BankAccount { Name = "Caixa", Type = AccountType.Physical, Balance = 350m, Status = true };
var bank = new BankAccount { Name = "Banco", Type = AccountType.Checking, Balance = 1200m, Status = true };
var tithes = new Category { Name = "Dízimos", Type = CategoryType.Income };
var power = new Category { Name = "Luz", Type = CategoryType.Expense };
var utility = new Supplier { Name = "Enel" };
// These are only tracked at this point; they are written no later than the SaveChangesAsync that
// follows the transactions.
tenant.AddRange(cash, bank, tithes, power, utility);
var members = new MemberRepository(tenant);
var member = await members.CreateAsync(new Member { Name = "Ana Souza", Cpf = "123.456.789-00" });
// Over the queried range, incomes are 500 by Pix and 300 in cash, all under one category. Expenses
// are 120 + 130 from the checking account under one category and supplier, plus 40 in cash with
// neither category nor supplier, which the tests show grouped under fallback labels.
tenant.Transactions.AddRange(
    new IncomeTransaction { Amount = 500m, PaymentDate = Day(1, 5), PaymentMethod = PaymentMethod.Pix, Category = tithes, Account = bank, Member = member },
    new IncomeTransaction { Amount = 300m, PaymentDate = Day(2, 5), PaymentMethod = PaymentMethod.Cash, Category = tithes, Account = cash, Member = member },
    new ExpenseTransaction { Amount = 120m, PaymentDate = Day(1, 10), PaymentMethod = PaymentMethod.BankSlip, Category = power, Account = bank, Supplier = utility },
    new ExpenseTransaction { Amount = 130m, PaymentDate = Day(2, 10), PaymentMethod = PaymentMethod.BankSlip, Category = power, Account = bank, Supplier = utility },
    new ExpenseTransaction { Amount = 40m, PaymentDate = Day(2, 15), PaymentMethod = PaymentMethod.Cash, Account = cash });
await tenant.SaveChangesAsync();
var licenses = new LicenseRepository(master);
await licenses.CreateAsync(new License { ClientId = 1, Plan = LicensePlan.Pro, Billing = LicenseBilling.Annual, CreationTime = Day(1, 1) });

var reports = new ReportRepository(tenant);
// to is midnight on 28 February and the bounds are compared exactly, so every seeded date falls
// inside; the latest is 15 February.
DateTime from = Day(1, 1), to = Day(2, 28);
Print("Incomes by category", await reports.GetIncomesByCategoryAsync(from, to));
Print("Incomes by payment method", await reports.GetIncomesByPaymentMethodAsync(from, to));
Print("Expenses by category", await reports.GetExpensesByCategoryAsync(from, to));
Print("Expenses by payment method", await reports.GetExpensesByPaymentMethodAsync(from, to));
Print("Expenses by account", await reports.GetExpensesByAccountAsync(from, to));
Print("Expenses by supplier", await reports.GetExpensesBySupplierAsync(from, to));
// Month 1 should show 500 income and 120 expense; month 2 should show 300 and 130 + 40 = 170.
foreach (var row in await reports.GetAnnualCashFlowAsync(2026))
    Console.WriteLine($"Cash flow 2026, month {row.Month}: income {row.TotalIncome}, expense {row.TotalExpense}");
foreach (var row in await reports.GetAnnualCashFlowByCategoryAsync(2026))
    Console.WriteLine($"Cash flow 2026 by category: {row.CategoryName}, {(TransactionType)row.TransactionType}, month {row.Month}: {row.TotalAmount}");

var financial = new FinancialReportRepository(tenant);
// Neither account is deleted, so by the rule the tests check this total is 350 + 1200 = 1550.
Console.WriteLine($"Total active balance: {await financial.GetTotalActiveBalanceAsync()}");
// Month comes before year; February gives income 300 and expense 130 + 40 = 170.
foreach (var row in await financial.GetMonthlySumsAsync(2, 2026))
    Console.WriteLine($"Sums for 02/2026: {row.Type} {row.Amount}");
foreach (var row in await financial.GetAnnualFlowAsync(2026))
    Console.WriteLine($"Annual flow 2026: month {row.Month}, {row.Type} {row.Amount}");
foreach (var row in await financial.GetExpensesByCategoryAsync(2, 2026))
    Console.WriteLine($"Expenses by category for 02/2026: {row.CategoryName} {row.Amount}");

foreach (var row in await members.GetAllAsync())
    Console.WriteLine($"Member: {row.Name}, CPF {row.Cpf}");
Console.WriteLine($"Members: {await members.GetTotalMembersCountAsync()}");
foreach (var row in await licenses.GetByClientIdAsync(1))
    Console.WriteLine($"Licence of client 1: {row.Plan}, {row.Billing}, since {row.CreationTime:yyyy-MM-dd}");

static DateTime Day(int month, int day) => new(2026, month, day, 0, 0, 0, DateTimeKind.Utc);

static void Print(string title, IEnumerable<ReportGroupResult> rows)
{
    foreach (var row in rows)
        Console.WriteLine($"{title}: {row.Label} {row.TotalAmount}");
}
