namespace GoogleMobileAds.Api
{
    /// <summary>Use to specify gender with app targeting to provide more relevant ads.</summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset field means no gender targeting.
        /// </summary>
        Unknown = 0, // Gender not specified
        Male = 1, // Specify male to receive male-targeted ads
        Female = 2, // Specify female to receive female-targeted ads
    }
}
