/*
 * A supplier that expenses may name; holds only id and name.
 */
namespace Melrarex.Domain.Entities;

public class Supplier
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
}
