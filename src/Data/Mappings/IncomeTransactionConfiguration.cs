/*
 * Links each IncomeTransaction to its Member through MemberId with no collection on the member
 * side. Restrict makes deleting a member who has incomes fail instead of cascading.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;

namespace Melrarex.Infrastructure.Data.Mappings
{
    public class IncomeTransactionConfiguration : IEntityTypeConfiguration<IncomeTransaction>
    {
        public void Configure(EntityTypeBuilder<IncomeTransaction> builder)
        {
            builder.HasOne(i => i.Member)
                .WithMany()
                .HasForeignKey(i => i.MemberId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
