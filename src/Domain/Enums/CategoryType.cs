/*
 * Whether a category groups incomes or expenses; Income is the zero value.
 */
namespace Melrarex.Domain.Enums;

public enum CategoryType
{
    Income,
    Expense
}
