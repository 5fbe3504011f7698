// Stands in for Windows.Storage and Windows.ApplicationModel.Package (WinRT) on Windows Phone 8: the app's local
// folder and its installed folder, both real folders. The local folder is the folder named by the environment
// variable PHONE_APP_DATA, else ./appdata under the current folder; the installed folder is the program's own.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Windows.Storage
{
    public sealed class StorageFolder
    {
        internal StorageFolder(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public sealed class ApplicationData
    {
        private static readonly ApplicationData current = new ApplicationData();
        private StorageFolder localFolder;

        public static ApplicationData Current { get { return current; } }

        public StorageFolder LocalFolder
        {
            get
            {
                lock (this)
                {
                    if (localFolder == null)
                    {
                        var path = Environment.GetEnvironmentVariable("PHONE_APP_DATA");
                        if (string.IsNullOrEmpty(path))
                            path = Path.Combine(Directory.GetCurrentDirectory(), "appdata");
                        localFolder = new StorageFolder(Directory.CreateDirectory(path).FullName);
                    }
                    return localFolder;
                }
            }
        }
    }
}

namespace Windows.ApplicationModel
{
    public sealed class Package
    {
        private static readonly Package current = new Package();
        private readonly Windows.Storage.StorageFolder installedLocation = new Windows.Storage.StorageFolder(AppContext.BaseDirectory);

        public static Package Current { get { return current; } }

        public Windows.Storage.StorageFolder InstalledLocation { get { return installedLocation; } }
    }
}

namespace System.IO
{
    public static class WindowsRuntimeStorageExtensions
    {
        /// <summary>Opens a file of the folder (a path relative to it) for reading.</summary>
        public static Task<Stream> OpenStreamForReadAsync(this global::Windows.Storage.StorageFolder rootDirectory, string relativePath)
        {
            return Task.FromResult<Stream>(File.OpenRead(Path.Combine(rootDirectory.Path, relativePath)));
        }
    }
}
