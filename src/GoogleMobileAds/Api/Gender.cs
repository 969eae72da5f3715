namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Standard Gender type used by APIs that take a user's native gender as an input.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The user's gender is unknown by the client.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The user's gender is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// The user's gender is female.
        /// </summary>
        Female = 2
    }
}
