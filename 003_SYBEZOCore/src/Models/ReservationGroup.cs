/*
 * Observable list of reservations with a display name, returned by ToString, and a flag marking
 * the group as a mailroom group.
 */
using System.Collections.ObjectModel;

namespace SYBEZO.Core.Models
{
	public class ReservationGroup : ObservableCollection<Reservation>
	{
		public bool IsMailroom { get; set; }

        public string Name { get; private set; }

		public ReservationGroup(string name, ObservableCollection<Reservation> packages, bool isMailroom)
			: base(packages)
		{
			Name = name;
            IsMailroom = isMailroom;
		}

		public override string ToString() { return Name; }

	}
}
