/*
 * Carries an ad unit id and application id; MainViewModel exposes one.
 */
namespace NasaAppLibrary
{
    public class AdSettings
    {
        public string AdUnitId { get; set; }
        public string ApplicationId { get; set; }
    }
}
