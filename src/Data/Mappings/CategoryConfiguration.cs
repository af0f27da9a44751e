/*
 * Configures categories as a self-referencing tree. Type is stored as a short text code, and Level
 * defaults to 1.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Mappings;

public class CategoryConfiguration : IEntityTypeConfiguration<Category>
{
    public void Configure(EntityTypeBuilder<Category> builder)
    {
        // With Restrict, a parent category that still has children cannot be deleted until those
        // children are removed or re-parented.
        builder.HasOne(c => c.Parent)
            .WithMany(c => c.Children)
            .HasForeignKey(c => c.ParentId)
            .OnDelete(DeleteBehavior.Restrict);

        // Income is written as "INC" and every other type as "EXP". On read, only "INC" gives
        // Income, and anything else gives Expense.
        builder.Property(c => c.Type)
            .HasConversion(
                v => v == CategoryType.Income ? "INC" : "EXP",
                v => v == "INC" ? CategoryType.Income : CategoryType.Expense)
            .HasMaxLength(10)
            .IsRequired();

        // The database supplies 1 when an insert gives no Level.
        builder.Property(c => c.Level)
            .IsRequired()
            .HasDefaultValue(1);
    }
}
