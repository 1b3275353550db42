/// <summary>
/// Ids of the menu strings in Resources/localized_texts/text.xml.
/// </summary>
public static class LString
{
    /// <summary>
    /// Every value is its constant's own name spelled the same way, so an id and its constant read
    /// alike.
    /// </summary>
    public const string PARENT = "PARENT";
    public const string INSTRUCTIONS = "INSTRUCTIONS";
    public const string ABOUT = "ABOUT";
    public const string SETTINGS = "SETTINGS";
    public const string REALLY_QUIT = "REALLY_QUIT";
    public const string YES = "YES";
    public const string NO = "NO";
    public const string INS_TXT = "INS_TXT";
    public const string VERSION_CODE = "VERSION_CODE";
}
