/// <summary>
/// Data records expose an integer UID and a PostLoad step that implementers must provide.
/// </summary>
public interface BaseData {
    int UID { get; }
    void PostLoad();
}
