// Stand-in for PCLStorage: FileSystem.Current.LocalStorage is the app's local storage folder on the
// device (DEVICE_STORAGE/files), with the members the app calls. Every task it returns is already
// complete, since the app blocks on them.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption { ReplaceExisting, OpenIfExists }

    public enum ExistenceCheckResult { NotFound, FileExists, FolderExists }

    public enum FileAccess { Read, ReadAndWrite }

    public interface IFile
    {
        string Name { get; }
        string Path { get; }
        Task<Stream> OpenAsync(FileAccess fileAccess);
        Task DeleteAsync();
        Task<string> ReadAllTextAsync();
        Task WriteAllTextAsync(string contents);
    }

    public interface IFolder
    {
        Task<IFile> GetFileAsync(string name);
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
        Task<ExistenceCheckResult> CheckExistsAsync(string name);
        Task<IList<IFile>> GetFilesAsync();
    }

    public class FileSystem
    {
        public static FileSystem Current { get; } = new FileSystem();

        /// <summary>
        /// Read on each use, so the device's storage setting can change between runs.
        /// </summary>
        public IFolder LocalStorage
        {
            get
            {
                var root = Android.OS.Environment.DataDirectory.AbsolutePath;
                return new FileSystemFolder(Directory.CreateDirectory(System.IO.Path.Combine(root, "files")).FullName);
            }
        }
    }

    public class FileSystemFolder : IFolder
    {
        private readonly string _path;

        public FileSystemFolder(string path)
        {
            _path = path;
        }

        public Task<IFile> GetFileAsync(string name)
        {
            var path = System.IO.Path.Combine(_path, name);
            if (!File.Exists(path))
                return Task.FromException<IFile>(new FileNotFoundException("File not found", path));
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(_path, desiredName);
            if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(path))
                File.WriteAllBytes(path, new byte[0]);
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name)
        {
            var path = System.IO.Path.Combine(_path, name);
            return Task.FromResult(File.Exists(path) ? ExistenceCheckResult.FileExists
                : Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound);
        }

        public Task<IList<IFile>> GetFilesAsync()
            => Task.FromResult<IList<IFile>>(Directory.GetFiles(_path).Select(f => (IFile)new FileSystemFile(f)).ToList());
    }

    public class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = path;
        }

        public string Name => System.IO.Path.GetFileName(Path);
        public string Path { get; }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
            => Task.FromResult<Stream>(fileAccess == FileAccess.Read ? File.OpenRead(Path) : File.Open(Path, FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite));

        public Task DeleteAsync()
        {
            File.Delete(Path);
            return Task.CompletedTask;
        }

        public Task<string> ReadAllTextAsync() => Task.FromResult(File.ReadAllText(Path));

        public Task WriteAllTextAsync(string contents)
        {
            File.WriteAllText(Path, contents);
            return Task.CompletedTask;
        }
    }
}
