using NasaAppLibrary.Interfaces;
using NasaAppLibrary.Resources;

namespace DailyNasaImage.Implementations
{
    /// <summary>
    /// Used when making translate calls
    /// </summary>
    public class LanguageHelper : ILanguageHelper
    {
        /// <summary>
        /// Gets the device language translation using ISO 639-1 (2 letter) alpha codes
        /// </summary>
        /// <returns>Language code</returns>
        public string GetLanguageCode()
        {
            // English is the fallback when the culture is unknown or unsupported.
            string languageCode = "EN";
            string cultureCode = "EN-US";

            // can be null on startup especcially if a breakpoitn is set in VS debug mode
            if (AppResources.Culture != null) { cultureCode = AppResources.Culture.Name.ToUpper(); }

            // Chinese keeps its region, because simplified and traditional need different codes;
            // e.g. "ZH-TW" becomes "ZH-CHT" while "PT-BR" becomes "PT".
            if (cultureCode.Equals("ZH-CN")) { languageCode = "ZH-CHS"; }
            else if (cultureCode.Equals("ZH-TW")) { languageCode = "ZH-CHT"; }
            else { string[] culture = cultureCode.Split(new char[] { '-' }); languageCode = culture[0]; }

            // Valid languages - use EN default if not found.
            if (string.Compare(languageCode, "PT") == 0) { return "PT"; }
            // Whitelist of supported codes; anything else, e.g. "JA", falls through to "EN".
            if (string.Compare(languageCode, "ES") == 0) { return "ES"; }
            if (string.Compare(languageCode, "FI") == 0) { return "FI"; }
            if (string.Compare(languageCode, "IT") == 0) { return "IT"; }
            if (string.Compare(languageCode, "RU") == 0) { return "RU"; }
            if (string.Compare(languageCode, "DE") == 0) { return "DE"; }
            if (string.Compare(languageCode, "LT") == 0) { return "LT"; }
            if (string.Compare(languageCode, "FR") == 0) { return "FR"; }
            if (string.Compare(languageCode, "HI") == 0) { return "HI"; }
            if (string.Compare(languageCode, "ZH-CHS") == 0) { return "ZH-CHS"; }
            if (string.Compare(languageCode, "ZH-CHT") == 0) { return "ZH-CHT"; }

            return "EN";
        }
    }
}
