/// <summary>
/// Internal interface exposing one read-only flag, isSingletonObject, to the types that implement
/// it.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
