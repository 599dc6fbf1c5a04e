namespace NasaAppLibrary.Interfaces
{
    /// <summary>
    /// Reports the user's current language code.
    /// </summary>
    public interface ILanguageHelper
    {
        // Return the current language code, like "fr", "en", "de" etc
        string GetLanguageCode();
    }
}
