/*
 * Downloads a named file asynchronously and hands back its contents as a Stream.
 */
using System.IO;
using System;
using System.Threading.Tasks;

namespace Analytics.Data
{
    public interface IStreamDownloader
    {
        Task<Stream> DownloadStream(String fileName);
    }
}
