/*
 * One grouped report row: a group label and its summed amount.
 */
namespace Melrarex.Application.DTOs.Reports;

public class ReportGroupResult
{
    public string Label { get; set; } = string.Empty;
    public decimal TotalAmount { get; set; }
}
