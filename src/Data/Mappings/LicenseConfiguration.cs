/*
 * Maps License to the License table, storing Plan and Billing as short codes through inline
 * conditional converters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Mappings
{
    public class LicenseConfiguration : IEntityTypeConfiguration<License>
    {
        public void Configure(EntityTypeBuilder<License> builder)
        {
            builder.ToTable("License");

            // Anything other than Basic or Pro is written as PRM, and any code besides BSC or PRO
            // reads as Premium.
            builder.Property(l => l.Plan)
                .HasConversion(v => v == LicensePlan.Basic ? "BSC" : v == LicensePlan.Pro ? "PRO" : "PRM",
                               v => v == "BSC" ? LicensePlan.Basic : v == "PRO" ? LicensePlan.Pro : LicensePlan.Premium)
                .HasMaxLength(3);

            // This is a single character: M means Monthly, and every other value, in either
            // direction, means Annual.
            builder.Property(l => l.Billing)
                .HasConversion(v => v == LicenseBilling.Monthly ? "M" : "A",
                               v => v == "M" ? LicenseBilling.Monthly : LicenseBilling.Annual)
                .HasMaxLength(1);
        }
    }
}
