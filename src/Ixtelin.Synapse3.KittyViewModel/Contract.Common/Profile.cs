using System;

namespace Contract.Common
{
    /// <summary>
    /// A device's profile. The service hands out new objects on each call,
    /// so two profiles are the same profile when their ids are.
    /// </summary>
    public class Profile
    {
        #region Public Property
        public Guid ProfileId { get; set; }
        public string Name { get; set; }
        public Device Device { get; set; }
        #endregion

        #region Equality
        /// <summary>
        /// Name and Device are ignored. Equality and the hash both use ProfileId only, so Except in
        /// ReloadProfiles matches by id.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Profile profile && profile.ProfileId == ProfileId;
        }

        public override int GetHashCode()
        {
            return ProfileId.GetHashCode();
        }
        #endregion
    }
}
