/*
 * Maps User to the User table and stores the ProfileAccess role as a three-letter code through two
 * mirrored converters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Mappings
{
    public class UserConfiguration : IEntityTypeConfiguration<User>
    {
        public void Configure(EntityTypeBuilder<User> builder)
        {
            builder.ToTable("User");

            builder.Property(u => u.ProfileAccess)
                .HasConversion(v => ConvertToDb(v), v => ConvertFromDb(v))
                .HasMaxLength(3)
                .IsRequired();
        }

        /// <summary>
        /// Owner is stored as SPR, which is not an abbreviation of its name, and unlisted roles
        /// fall to SCR, the Secretary code.
        /// </summary>
        private static string ConvertToDb(UserRoles role) => role switch
        {
            UserRoles.Owner => "SPR",
            UserRoles.Treasurer => "TRS",
            UserRoles.Secretary => "SCR",
            _ => "SCR"
        };

        /// <summary>
        /// Unknown codes read as Secretary, so an unrecognized stored value gets that role.
        /// </summary>
        private static UserRoles ConvertFromDb(string code) => code switch
        {
            "SPR" => UserRoles.Owner,
            "TRS" => UserRoles.Treasurer,
            "SCR" => UserRoles.Secretary,
            _ => UserRoles.Secretary
        };
    }
}
