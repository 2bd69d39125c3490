public class Enumerations
{
    /// <summary>
    /// The characters, in the order they play.
    /// </summary>
    public enum eCharacter { SilverHorse, Spooky, Scott, Kelly }
    /// <summary>
    /// The languages of the text files; the name is the file suffix.
    /// </summary>
    public enum eLanguage { _en }
}
