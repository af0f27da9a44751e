/*
 * An event carrying an EventType and an optional DataJson string.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class Event
{
    public int Id { get; set; }
    public EventType Type { get; set; }
    public string? DataJson { get; set; }
}
