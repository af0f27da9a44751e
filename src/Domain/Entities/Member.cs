/*
 * A tenant member identified by Cpf, soft-deleted through IsDeleted.
 */
namespace Melrarex.Domain.Entities;

public class Member
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string Cpf { get; set; } = string.Empty;
    public bool IsDeleted { get; set; }
}
