/*
 * Observable list of personal lockers labelled by a name, which ToString returns.
 */
using System.Collections.ObjectModel;

namespace SYBEZO.Core.Models
{
	public class LockerGroup : ObservableCollection<PersonalLocker>
	{
		public string Name { get; private set; }

		public LockerGroup(string name, ObservableCollection<PersonalLocker> lockers)
			: base(lockers)
		{
			Name = name;
		}

		public override string ToString() { return Name; }

	}
}
