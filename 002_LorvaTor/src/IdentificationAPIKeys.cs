/// <summary>
/// Keys for an identification payload: user and device ids, user properties, groups, app version,
/// language, paying flag and start version. Keys ending in 1 cover platform, OS name and version,
/// device brand, manufacturer and model, and carrier. Keys ending in 2 cover country, region, city
/// and dma.
/// </summary>
public static class IdentificationAPIKeys
{
    public const string IDENTIFICATION      = "identification";
    public const string USER_ID             = "user_id";
    public const string DEVICE_ID           = "device_id";
    public const string USER_PROPERTIES     = "user_properties";
    public const string GROUPS              = "groups";
    public const string APP_VERSION         = "app_version";
    public const string PLATFORM1           = "platform1";
    public const string OS_NAME1            = "os_name1";
    public const string OS_VERSION1         = "os_version1";
    public const string DEVICE_BRAND1       = "device_brand1";
    public const string DEVICE_MANUFACTURER1= "device_manufacturer1";
    public const string DEVICE_MODEL1       = "device_model1";
    public const string CARRIER1            = "carrier1";
    public const string COUNTRY2            = "country2";
    public const string REGION2             = "region2";
    public const string CITY2               = "city2";
    public const string DMA2                = "dma2";
    public const string LANGUAGE            = "language";
    public const string PAYING              = "paying";
    public const string START_VERSION       = "start_version";

    /// <summary>
    /// Ten constants that all hold the same literal, so a string read back cannot show which of
    /// them produced it.
    /// </summary>
    public static class TM_UserPropertiesKeys
    {
        public const string VERSION     = "";
        public const string LIBRARY     = "";
        public const string COUNTRY     = "";
        public const string CARRIER     = "";
        public const string CITY        = "";
        public const string DMA         = "";
        public const string ID          = "";
        public const string LATITUDE    = "";
        public const string LONGITUDE   = "";
        public const string REGION      = "";
    }
}
