/*
 * Summed amount of one transaction type within one month of a year.
 */
using Melrarex.Domain.Enums;

namespace Melrarex.Domain.Entities;

public class AnnualFlowQueryResult
{
    public int Month { get; set; }
    public TransactionType Type { get; set; }
    public decimal Amount { get; set; }
}
