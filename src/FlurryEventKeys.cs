/// <summary>
/// Holds the string event names passed to analytics logging, such as the played-level event that
/// GameManager reports.
/// </summary>
public class FlurryEventKeys {
    public const string PLAYED_LEVEL = "played level";
    public const string SELECTED_LEVEL = "entered stage";
    public const string BACKYARD = "played backyard";
    public const string EQUIPPED_ITEM = "equipped item";
    public const string BOUGHT_ITEM = "bought item";
}
