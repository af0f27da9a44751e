/*
 * Maps ClientEvent rows to the Event table with EF Core. The Type enum is stored as a three-letter
 * code through a pair of private converters, EntityType is stored as its enum member name, and
 * DataJson is kept in a json column. Three indexes support lookups by entity, by time and by type.
 * The two converter switches must stay mirror images, because a code written by one is read back
 * only by the matching arm of the other.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Melrarex.Domain.Entities;
using Melrarex.Domain.Enums;

namespace Melrarex.Infrastructure.Data.Mappings
{
    public class ClientEventConfiguration : IEntityTypeConfiguration<ClientEvent>
    {
        public void Configure(EntityTypeBuilder<ClientEvent> builder)
        {
            builder.ToTable("Event");

            builder.HasKey(e => e.Id);

            // The column holds at most three characters, so every code in ConvertTypeToDb must
            // stay three letters or fewer.
            builder.Property(e => e.Type)
                .HasConversion(v => ConvertTypeToDb(v), v => ConvertTypeFromDb(v))
                .HasMaxLength(3)
                .IsRequired();

            // HasConversion<string> stores the enum member's name, so renaming a member changes
            // the text that existing rows must hold, and every name must fit in 30 characters.
            builder.Property(e => e.EntityType)
                .HasConversion<string>()
                .HasMaxLength(30)
                .IsRequired();

            builder.Property(e => e.DataJson)
                .HasColumnType("json");

            builder.Property(e => e.UserName)
                .HasMaxLength(150);

            builder.Property(e => e.CreationTime)
                .IsRequired();

            // EntityType comes first in this composite index, so it serves queries that filter by
            // entity type alone or by type and id together.
            builder.HasIndex(e => new { e.EntityType, e.EntityId })
                .HasDatabaseName("IX_Event_Entity");

            builder.HasIndex(e => e.CreationTime)
                .HasDatabaseName("IX_Event_CreationTime");

            builder.HasIndex(e => e.Type)
                .HasDatabaseName("IX_Event_Type");
        }

        /// <summary>
        /// Any enum value without an arm here is written as TRC and so reads back as
        /// TransactionCreated.
        /// </summary>
        private static string ConvertTypeToDb(ClientEventType type) => type switch
        {
            ClientEventType.TransactionCreated => "TRC",
            ClientEventType.TransactionUpdated => "TRU",
            ClientEventType.TransactionDeleted => "TRD",
            ClientEventType.TransactionRevert => "TRR",
            ClientEventType.TransactionPaid => "TRP",
            ClientEventType.BankAccountCreated => "BAC",
            ClientEventType.BankAccountUpdated => "BAU",
            ClientEventType.BankAccountDeleted => "BAD",
            ClientEventType.BankAccountReverted => "BAR",
            ClientEventType.BankAccountReconciled => "BAP",
            _ => "TRC"
        };

        /// <summary>
        /// Any code not listed here reads as TransactionCreated instead of failing.
        /// </summary>
        private static ClientEventType ConvertTypeFromDb(string code) => code switch
        {
            "TRC" => ClientEventType.TransactionCreated,
            "TRU" => ClientEventType.TransactionUpdated,
            "TRD" => ClientEventType.TransactionDeleted,
            "TRR" => ClientEventType.TransactionRevert,
            "TRP" => ClientEventType.TransactionPaid,
            "BAC" => ClientEventType.BankAccountCreated,
            "BAU" => ClientEventType.BankAccountUpdated,
            "BAD" => ClientEventType.BankAccountDeleted,
            "BAR" => ClientEventType.BankAccountReverted,
            "BAP" => ClientEventType.BankAccountReconciled,
            _ => ClientEventType.TransactionCreated
        };
    }
}
