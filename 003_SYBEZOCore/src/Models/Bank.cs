/*
 * Describes a locker bank's layout as arrays of columns, locker-and-section layouts and sections,
 * plus a terminal size; both column types share one shape through IBankColumn.
 */
using Newtonsoft.Json;

namespace SYBEZO.Core.Models
{    
    public class BankColumn : IBankColumn
    {
        public Locker[] Lockers { get; set; }
        public bool NewPage { get; set; }
        public double ColumnSpan { get; set; }
		/// <summary>
		/// ColumnRows is skipped by JSON serialization, so it is never read from or written to the
		/// payload and stays 0 after deserializing.
		/// </summary>
		[JsonIgnore]
        public int ColumnRows { get; set; }

    }

	public class LockerAndSectionLayout : IBankColumn
	{
		public Locker[] Lockers { get; set; }
		public bool NewPage { get; set; }
		public double ColumnSpan { get; set; }
		[JsonIgnore]
		public int ColumnRows { get; set; }
    }

	public class LockerBank
    {
        public LockerAndSectionLayout[] LockerAndSectionLayouts { get; set; }
        public BankColumn[] Columns { get; set; }
        public Section[] SectionCollection { get; set; }
        public int TerminalSize { get; set; }

    }

    public class LockerComponent
    {
        public LockerComponent()
        {
        }
    }
}
