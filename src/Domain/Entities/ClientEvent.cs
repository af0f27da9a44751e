/*
 * A recorded action on a transaction or bank account, named by EntityType and EntityId, with
 * optional DataJson and UserName.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class ClientEvent
{
    public int Id { get; set; }
    public ClientEventType Type { get; set; }
    public EntityType EntityType { get; set; }
    public int EntityId { get; set; }
    public string? DataJson { get; set; }
    public string? UserName { get; set; }
    public DateTime CreationTime { get; set; }
}
