/*
 * Kinds an Event can carry: log, licence or configuration.
 */
namespace Melrarex.Domain.Enums;

public enum EventType
{
    Log,
    License,
    Configuration
}
