/// <summary>
/// Begin receives the IServiceProvider an implementer will use; End takes no arguments.
/// </summary>
public interface IServiceUser
{
    void Begin  (IServiceProvider aServiceProvider);
    void End    ();
}
