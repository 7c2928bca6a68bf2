/*
 * Pairs a name with an array of BankColumn entries.
 */
namespace SYBEZO.Core.Models
{
    public class Section
    {
        public string Name { get; set; }

        public BankColumn[] Columns { get; set; }
    }
}
