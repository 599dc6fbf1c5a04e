/*
 * Reports, as a read-only flag, whether the user's license removes ads.
 */
namespace NasaAppLibrary.Interfaces
{
    public interface IProductLicenses
    {
        bool IsAdFree { get; }
    }
}
