/*
 * Maps the bank account entity to its table. The account type is stored as a three-letter code
 * through two private converters, and the mapping sets text lengths and money precision. The
 * context applies this mapping automatically when it builds its model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Mappings;

public class BankAccountConfiguration : IEntityTypeConfiguration<BankAccount>
{
    public void Configure(EntityTypeBuilder<BankAccount> builder)
    {
        builder.ToTable("BankAccount");
        builder.HasKey(b => b.Id);

        // Type is stored through ConvertToDb and read back through ConvertFromDb. For example,
        // Savings is written as "SVS" and read back as Savings.
        builder.Property(b => b.Type)
            .HasConversion(v => ConvertToDb(v), v => ConvertFromDb(v))
            .HasMaxLength(3)
            .IsRequired();

        builder.Property(b => b.Name).HasMaxLength(100).IsRequired();
        builder.Property(b => b.AccountNumber).HasMaxLength(20);
        builder.Property(b => b.Agency).HasMaxLength(10);
        builder.Property(b => b.Bank).HasMaxLength(50);
        // Precision 18 with scale 2 keeps balances to two decimal places.
        builder.Property(b => b.Balance).HasPrecision(18, 2).IsRequired();
        builder.Property(b => b.Status).IsRequired();
        builder.Property(b => b.IsDeleted).IsRequired();
    }

    /// <summary>
    /// Only Checking, Savings and Physical get their own codes. Every other enum value is stored as
    /// "OTH".
    /// </summary>
    private static string ConvertToDb(AccountType type) => type switch
    {
        AccountType.Checking => "CTA",
        AccountType.Savings => "SVS",
        AccountType.Physical => "CHV",
        _ => "OTH"
    };

    /// <summary>
    /// Any code other than the three known ones, including "OTH", reads back as Others.
    /// </summary>
    private static AccountType ConvertFromDb(string code) => code switch
    {
        "CTA" => AccountType.Checking,
        "SVS" => AccountType.Savings,
        "CHV" => AccountType.Physical,
        _ => AccountType.Others
    };
}
