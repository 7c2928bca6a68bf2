/*
 * An observable list of packages with a display name and a mailroom flag. The base constructor
 * copies the given packages, so later changes to the passed collection do not show up here.
 * ToString returns the name.
 */
using System.Collections.ObjectModel;

namespace SYBEZO.Core.Models
{
    public class PackageGroup : ObservableCollection<Package>
    {
        public bool IsMailroom { get; set; }

        public string Name { get; private set; }

        public PackageGroup(string name, ObservableCollection<Package> packages, bool isMailroom) : base(packages)
        {
            Name = name;
            IsMailroom = isMailroom;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
