/*
 * A category that can nest under a Parent; the tests expect a top category read back with Level 1
 * and refuse deleting a parent.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class Category
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public CategoryType Type { get; set; }
    public int Level { get; set; }
    public int? ParentId { get; set; }
    public Category? Parent { get; set; }
    public List<Category> Children { get; set; } = new();
}
