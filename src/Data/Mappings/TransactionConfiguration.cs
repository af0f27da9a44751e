/*
 * Configures the Transaction hierarchy. IncomeTransaction and ExpenseTransaction are told apart by
 * the Type discriminator, and Amount keeps two decimal places. PaymentMethod is stored as a
 * three-letter code through mirrored converters. The links to Category and Account use Restrict,
 * so neither can be deleted while transactions reference it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Mappings
{
    public class TransactionConfiguration : IEntityTypeConfiguration<Transaction>
    {
        public void Configure(EntityTypeBuilder<Transaction> builder)
        {
            // Type acts as the discriminator, so EF sets it from the runtime class on save and
            // picks the subclass from it on load.
            builder.HasDiscriminator(t => t.Type)
                .HasValue<IncomeTransaction>(TransactionType.Income)
                .HasValue<ExpenseTransaction>(TransactionType.Expense);

            // Precision 18 with scale 2 leaves room for up to 16 digits before the decimal point.
            builder.Property(t => t.Amount)
                .HasPrecision(18, 2);

            builder.Property(t => t.PaymentMethod)
                .HasConversion(v => ConvertToDb(v), v => ConvertFromDb(v))
                .HasMaxLength(3)
                .IsRequired();

            builder.HasOne(t => t.Category)
                .WithMany()
                .HasForeignKey(t => t.CategoryId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(t => t.Account)
                .WithMany()
                .HasForeignKey(t => t.AccountId)
                .OnDelete(DeleteBehavior.Restrict);
        }

        /// <summary>
        /// Methods without an arm here are saved as CSH and read back as Cash.
        /// </summary>
        private static string ConvertToDb(PaymentMethod method) => method switch
        {
            PaymentMethod.Cash => "CSH",
            PaymentMethod.Check => "CHK",
            PaymentMethod.Deposit => "DEP",
            PaymentMethod.Transfer => "TRF",
            PaymentMethod.DebitCard => "DBC",
            PaymentMethod.CreditCard => "CRC",
            PaymentMethod.BankSlip => "BKP",
            PaymentMethod.Invoice => "INV",
            PaymentMethod.Interest => "INT",
            PaymentMethod.Pix => "PIX",
            _ => "CSH"
        };

        /// <summary>
        /// Unknown codes default to Cash rather than throwing.
        /// </summary>
        private static PaymentMethod ConvertFromDb(string code) => code switch
        {
            "CSH" => PaymentMethod.Cash,
            "CHK" => PaymentMethod.Check,
            "DEP" => PaymentMethod.Deposit,
            "TRF" => PaymentMethod.Transfer,
            "DBC" => PaymentMethod.DebitCard,
            "CRC" => PaymentMethod.CreditCard,
            "BKP" => PaymentMethod.BankSlip,
            "INV" => PaymentMethod.Invoice,
            "INT" => PaymentMethod.Interest,
            "PIX" => PaymentMethod.Pix,
            _ => PaymentMethod.Cash
        };
    }
}
