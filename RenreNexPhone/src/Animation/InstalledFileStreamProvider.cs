/*
 * Satisfies the IStreamDownloader contract by opening files shipped inside the installed app
 * package for reading, rather than downloading them.
 */
using System.IO;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.Storage;
using Analytics.Data;

namespace RenreNex.Phone.Animation
{
    internal class InstalledFileStreamProvider : IStreamDownloader
    {
        private readonly StorageFolder appFolder;

        public InstalledFileStreamProvider()
        {
            appFolder = Package.Current.InstalledLocation;
        }

        public async Task<Stream> DownloadStream(string fileName)
        {
            // The name is resolved relative to the install folder captured in the constructor.
            return await appFolder.OpenStreamForReadAsync(fileName);
        }
    }
}
