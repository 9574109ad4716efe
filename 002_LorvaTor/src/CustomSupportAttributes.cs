/// <summary>
/// Keys for opening customer support, with the open_path values nested inside. error_message is
/// used both as a key and as a value.
/// </summary>
public static class CustomSupportAttributes
{
    public const string OPEN_PATH = "open_path";
    public const string ERROR_MESSAGE = "error_message";
    
    public static class OpenPathType
    {
        public const string CUSTOMER_SUPPORT_BUTTON = "customer_support_button";
        public const string ERROR_MESSAGE = "error_message";
    }
}
