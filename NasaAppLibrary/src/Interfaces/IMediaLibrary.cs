/*
 * Platform hook that saves image bytes under a file name.
 */
namespace NasaAppLibrary.Interfaces
{
    public interface IMediaLibrary
    {
        void SavePictureToDisk(string filename, byte[] imageData);
    }
}
