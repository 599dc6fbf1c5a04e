/*
 * Platform hook that sets the lock screen image from a path.
 */
namespace NasaAppLibrary.Interfaces
{
    public interface ILockScreen
    {
        void SetLockScreenImage(string path);
    }
}
