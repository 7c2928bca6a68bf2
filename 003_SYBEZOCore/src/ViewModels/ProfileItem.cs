using System;
using Prism.Mvvm;
using SYBEZO.Core.Models;

namespace SYBEZO.Core.ViewModels
{
    /// <summary>
    /// One residence row. Profile raises no change notifications, so the row stands between it
    /// and the out-of-town switch and reports each change the user makes.
    /// </summary>
    public class ProfileItem : BindableBase
    {
        private readonly Action<ProfileItem> _outOfTownChanged;

        public ProfileItem(Profile profile, Action<ProfileItem> outOfTownChanged)
        {
            Profile = profile;
            _outOfTownChanged = outOfTownChanged;
        }

        public Profile Profile { get; }

        public string PropertyName => Profile.PropertyName;

        public string BuildingName => Profile.BuildingName;

        public string UnitNumber => Profile.UnitNumber;

        public bool OutOfTown
        {
            get { return Profile.OutOfTown; }
            set
            {
                if (Profile.OutOfTown == value)
                    return;

                Profile.OutOfTown = value;
                RaisePropertyChanged();
                _outOfTownChanged?.Invoke(this);
            }
        }
    }
}
