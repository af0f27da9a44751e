/*
 * Checks schema isolation and the coded column conversions of the tenant context on the
 * tenant_tests database. The first test builds two tenant schemas and the master tables in one
 * database. The others write through one context and read through a second, so values come from
 * stored rows. The third also writes raw SQL rows to see how codes no enum knows are read.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;
using Melrarex.Infrastructure.Data;

namespace BackEnd.Tests;

public class TenantDbContextTests
{
    private const string Database = "tenant_tests";

    [Fact]
    public async Task EachTenantKeepsItsRecordsInItsOwnSchemaBesideTheMasterTables()
    {
        TenantDbContext first = TestDb.Tenant(Database, "tenant_a"), second = TestDb.Tenant(Database, "tenant_b");
        // Only the first context drops and creates the database; the second tenant and master then
        // just add their tables to it, so this order must hold.
        first.Database.EnsureDeleted();
        first.GetService<IRelationalDatabaseCreator>().Create();
        // CreateTables runs per context because each schema has its own model, kept apart in the
        // model cache by schema name.
        first.GetService<IRelationalDatabaseCreator>().CreateTables();
        second.GetService<IRelationalDatabaseCreator>().CreateTables();
        var master = new MasterDbContext(TestDb.Options<MasterDbContext>(Database));
        master.GetService<IRelationalDatabaseCreator>().CreateTables();

        first.Members.Add(new Member { Name = "Ana", Cpf = "111" });
        // The account is inserted through the transaction's Account navigation.
        first.Transactions.Add(new IncomeTransaction { Amount = 10m, Account = new BankAccount { Name = "Caixa" } });
        await first.SaveChangesAsync();
        master.Licenses.Add(new License { ClientId = 1, CreationTime = TestDb.Utc(1, 1) });
        await master.SaveChangesAsync();

        // A fresh context on tenant_a sees the rows, tenant_b's schema stays empty, and the
        // licence is counted from yet another master context.
        var firstAgain = TestDb.Tenant(Database, "tenant_a");
        Assert.Equal("Ana", Assert.Single(await firstAgain.Members.ToListAsync()).Name);
        Assert.Equal(10m, Assert.Single(await firstAgain.Transactions.ToListAsync()).Amount);
        Assert.Empty(await second.Members.ToListAsync());
        Assert.Empty(await second.Transactions.ToListAsync());
        Assert.Equal(1, await new MasterDbContext(TestDb.Options<MasterDbContext>(Database)).Licenses.CountAsync());
    }

    [Fact]
    public async Task CodedColumnsAreReadBackAsWritten()
    {
        var db = TestDb.NewTenant(Database);
        var account = new BankAccount { Name = "Poupança", Type = AccountType.Savings };
        var parent = new Category { Name = "Receitas", Type = CategoryType.Income };
        // The parent is saved only through this Parent link, and its Level is never set, yet the
        // test expects it read back as 1.
        var child = new Category { Name = "Dízimos", Type = CategoryType.Income, Parent = parent, Level = 2 };
        db.AddRange(account, child, new User { ProfileAccess = UserRoles.Treasurer },
            new ExpenseTransaction { Amount = 12.5m, Account = account, PaymentMethod = PaymentMethod.BankSlip },
            new ClientEvent { Type = ClientEventType.BankAccountReconciled, EntityType = EntityType.BankAccount, CreationTime = TestDb.Utc(1, 1) });
        await db.SaveChangesAsync();

        var read = TestDb.Tenant(Database);
        Assert.Equal(AccountType.Savings, (await read.BankAccounts.SingleAsync()).Type);
        var readChild = await read.Categories.Include(c => c.Parent).SingleAsync(c => c.Name == "Dízimos");
        Assert.Equal((CategoryType.Income, "Receitas", CategoryType.Income, 2), (readChild.Type, readChild.Parent!.Name, readChild.Parent.Type, readChild.Level));
        Assert.Equal(1, readChild.Parent.Level);
        Assert.Equal(UserRoles.Treasurer, (await read.Users.SingleAsync()).ProfileAccess);
        var expense = Assert.IsType<ExpenseTransaction>(await read.Transactions.SingleAsync());
        Assert.Equal((TransactionType.Expense, PaymentMethod.BankSlip, 12.5m), (expense.Type, expense.PaymentMethod, expense.Amount));
        var clientEvent = await read.Events.SingleAsync();
        Assert.Equal((ClientEventType.BankAccountReconciled, EntityType.BankAccount), (clientEvent.Type, clientEvent.EntityType));
    }

    [Fact]
    public async Task StoredCodesAreThreeLettersAndUnknownCodesReadAsTheirFallback()
    {
        var db = TestDb.NewTenant(Database);
        db.Add(new BankAccount { Name = "Conta", Type = AccountType.Physical });
        await db.SaveChangesAsync();
        // Physical is stored as the three-letter code asserted here. The raw SQL reads the schema
        // named tenant, which the test expects this context to write to.
        Assert.Equal("CHV", await db.Database.SqlQueryRaw<string>("""SELECT "Type" AS "Value" FROM tenant."BankAccount" """).SingleAsync());

        // These statements store XYZ, a code no enum knows, in four coded columns of the tenant
        // schema.
        await db.Database.ExecuteSqlAsync($"""UPDATE tenant."BankAccount" SET "Type" = {"XYZ"}""");
        await db.Database.ExecuteSqlAsync($"""INSERT INTO tenant."User" ("ProfileAccess") VALUES ({"XYZ"})""");
        await db.Database.ExecuteSqlAsync(
            $"""INSERT INTO tenant."Event" ("Type", "EntityType", "EntityId", "CreationTime") VALUES ({"XYZ"}, {"Transaction"}, {1}, {TestDb.Utc(1, 1)})""");
        // The transaction row takes the single account's Id and stores its Type as an integer, 0,
        // which reads back as an income.
        await db.Database.ExecuteSqlAsync(
            $"""INSERT INTO tenant."Transactions" ("Type", "Amount", "PaymentMethod", "AccountId", "IsDeleted") SELECT {(int)TransactionType.Income}, {1m}, {"XYZ"}, "Id", false FROM tenant."BankAccount" """);

        var read = TestDb.Tenant(Database);
        // Each unknown code reads back as a fallback member: Others, Secretary, TransactionCreated
        // and Cash.
        Assert.Equal(AccountType.Others, (await read.BankAccounts.SingleAsync()).Type);
        Assert.Equal(UserRoles.Secretary, (await read.Users.SingleAsync()).ProfileAccess);
        Assert.Equal(ClientEventType.TransactionCreated, (await read.Events.SingleAsync()).Type);
        Assert.Equal(PaymentMethod.Cash, Assert.IsType<IncomeTransaction>(await read.Transactions.SingleAsync()).PaymentMethod);
    }

    [Fact]
    public async Task CategoryWithChildrenCannotBeDeleted()
    {
        var db = TestDb.NewTenant(Database);
        var parent = new Category { Name = "Despesas", Type = CategoryType.Expense };
        db.Add(new Category { Name = "Luz", Type = CategoryType.Expense, Parent = parent });
        await db.SaveChangesAsync();

        // The second context loads only the parent and not its child, so the refusal comes from
        // the database as a DbUpdateException when saving.
        var other = TestDb.Tenant(Database);
        other.Remove(await other.Categories.SingleAsync(c => c.Id == parent.Id));
        await Assert.ThrowsAsync<DbUpdateException>(() => other.SaveChangesAsync());
    }
}
