using System.IO;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Storage;

namespace RenreNex.Phone.Animation
{
    internal class InstalledFileStreamProvider : IHostBridge
    {
        private readonly StorageFolder appFolder;

        public InstalledFileStreamProvider()
        {
            // The installed package folder is fixed for the app's lifetime, so it is looked up
            // once.
            appFolder = Package.Current.InstalledLocation;
        }

        /// <summary>
        /// The file name is resolved relative to the installed package folder; the caller disposes
        /// the returned stream.
        /// </summary>
        public async Task<Stream> OpenStreamAsync(string fileName)
        {
            return await appFolder.OpenStreamForReadAsync(fileName);
        }
    }
}
