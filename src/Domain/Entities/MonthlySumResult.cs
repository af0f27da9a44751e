/*
 * Summed amount of one transaction type within the requested month.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class MonthlySumResult
{
    public TransactionType Type { get; set; }
    public decimal Amount { get; set; }
}
