namespace QuameRo
{
    /// <summary>
    /// The networks of the SocialNetwork strip. The strip's item texts are matched to these names,
    /// ignoring case, and the first is the default network.
    /// </summary>
    public enum SocialNetworking
    {
        ScreenDASH,
        Facebook,
        Bebo,
        Photobucket,
        Flickr,
        Twitter,
        MySpace,
        Email,
        FTP
    }

    public enum UploadMode
    {
        Server,
        FTP
    }

    /// <summary>
    /// The order matches the ImageFormat array in SocialNetwork.Share (Png, Jpeg, Gif, Bmp), and
    /// the names become the file extensions.
    /// </summary>
    public enum UploadAs
    {
        PNG,
        JPG,
        GIF,
        BMP
    }

    /// <summary>
    /// The values index UserPreference's warnings array.
    /// </summary>
    public enum WarningType
    {
        Rasterize = 0,
        Crop = 1,
        Save = 2
    }

    public enum RegistrationType
    {
        Install,
        Membership
    }
}
