/*
 * Transaction subtype for incomes, optionally linked to a Member.
 */
namespace Melrarex.Domain.Entities;

public class IncomeTransaction : Transaction
{
    public int? MemberId { get; set; }
    public Member? Member { get; set; }
}
