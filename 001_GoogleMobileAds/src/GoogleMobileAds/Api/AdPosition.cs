namespace GoogleMobileAds.Api
{
    /// <summary>Use to specify position when creating a banner ad.</summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are implicitly 0 to 5 in listed order; inserting one shifts all that follow.
        /// </summary>
        Top, // Aligns with the top edge of the device screen, centered horizontally
        Bottom, // Aligns with the bottom edge of the device screen, centered horizontally
        TopLeft, // Aligns with the top left corner of the device screen
        TopRight, // Aligns with the top right corner of the device screen
        BottomLeft, // Aligns with the bottom left corner of the device screen
        BottomRight, // Aligns with the bottom right corner of the device screen
    }
}
