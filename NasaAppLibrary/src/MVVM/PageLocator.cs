/*
 * Holds the string names of the about and main pages.
 */
namespace NasaAppLibrary.MVVM
{
    public static class PageLocator
    {
        public const string AboutPage = "AboutPage";
        public const string MainPage = "MainPage";
    }
}
