/// <summary>
/// Holds one shared string constant, KEY_PREFIX_NEWS, for use as a key prefix.
/// </summary>
public class GameKeys
{
    public const string KEY_PREFIX_NEWS = "key_prefix_news";
}
