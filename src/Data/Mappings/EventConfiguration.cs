/*
 * Maps Event to the Events table, storing its Type enum as a three-letter code through two
 * mirrored converters and keeping DataJson in a json column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Mappings
{
    public class EventConfiguration : IEntityTypeConfiguration<Event>
    {
        public void Configure(EntityTypeBuilder<Event> builder)
        {
            builder.ToTable("Events");

            builder.Property(e => e.Type)
                .HasConversion(v => ConvertToDb(v), v => ConvertFromDb(v))
                .HasMaxLength(3)
                .IsRequired();

            builder.Property(e => e.DataJson)
                .HasColumnType("json");
        }

        /// <summary>
        /// Values without an arm are stored as LOG, so they read back as EventType.Log.
        /// </summary>
        private static string ConvertToDb(EventType type) => type switch
        {
            EventType.Log => "LOG",
            EventType.License => "LIC",
            EventType.Configuration => "CFR",
            _ => "LOG"
        };

        /// <summary>
        /// Unlisted codes also map to Log, and CFR is the code for Configuration.
        /// </summary>
        private static EventType ConvertFromDb(string code) => code switch
        {
            "LOG" => EventType.Log,
            "LIC" => EventType.License,
            "CFR" => EventType.Configuration,
            _ => EventType.Log
        };
    }
}
