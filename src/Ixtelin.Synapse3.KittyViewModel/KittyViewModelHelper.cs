/*
 * Orders profiles by ProfileNameLocal into a new observable collection, leaving the input
 * unchanged.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ixtelin.Synapse3.KittyModel;

namespace Ixtelin.Synapse3.KittyViewModel {
	internal static class ProfileComparer {
		public static ObservableCollection<KittyProfile> Sort(this ObservableCollection<KittyProfile> collection) {
			if (collection != null && collection.Any()) {
				return new ObservableCollection<KittyProfile>(collection.OrderBy(o => o.ProfileNameLocal));
			}

			// Null or empty input comes back as the same instance, not a copy.
			return collection;
		}
	}
}
