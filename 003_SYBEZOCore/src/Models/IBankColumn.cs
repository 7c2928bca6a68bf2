/*
 * Describes one column of lockers in a bank: its lockers, span, row count and new-page flag.
 */
namespace SYBEZO.Core.Models
{
    public interface IBankColumn
    {
        Locker[] Lockers { get; set; }
        bool NewPage { get; set; }
        double ColumnSpan { get; set; }
        int ColumnRows { get; set; }

    }
}
