/*
 * An account whose Balance the financial report sums; the tests expect accounts flagged IsDeleted
 * left out of that total, whatever Status holds.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class BankAccount
{
    public int Id { get; set; }
    public AccountType Type { get; set; }
    public string Name { get; set; } = string.Empty;
    public string? AccountNumber { get; set; }
    public string? Agency { get; set; }
    public string? Bank { get; set; }
    public decimal Balance { get; set; }
    public bool Status { get; set; }
    public bool IsDeleted { get; set; }
}
