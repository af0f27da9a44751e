/*
 * Links each ExpenseTransaction to its Supplier through SupplierId. WithMany() gives the supplier
 * no collection, and Restrict blocks deleting a supplier while expenses still reference it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;

namespace Melrarex.Infrastructure.Data.Mappings
{
    public class ExpenseTransactionConfiguration : IEntityTypeConfiguration<ExpenseTransaction>
    {
        public void Configure(EntityTypeBuilder<ExpenseTransaction> builder)
        {
            builder.HasOne(e => e.Supplier)
                .WithMany()
                .HasForeignKey(e => e.SupplierId)
                .OnDelete(DeleteBehavior.Restrict);

        }
    }
}
