/*
 * Platform hook for messages; MainViewModel shows refresh errors through it.
 */
namespace NasaAppLibrary.Interfaces
{
    public interface IOSUI
    {
        void ShowOSMessage(string message);
    }
}
