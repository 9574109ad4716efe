/// <summary>
/// Defines the launch_method key for app boot attributes and its three values: boot, resume and
/// notification.
/// </summary>
public static class AppBootAttributes
{
    public const string LAUNCH_METHOD = "launch_method";
}

public static class AppBootLaunchMethod
{
    public const string BOOT = "boot";
    public const string RESUME = "resume";
    public const string NOTIFICATION = "notification";
}
