// Part of the console stand-in for the phone platform: the storage that image sources set up as
// their cache. The console loads no images, so it only keeps the folders made in it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace ConsolePlatform
{
    public class ImageCache : IIsolatedStorageFile
    {
        private readonly HashSet<string> directories = new HashSet<string>();

        public Task CreateDirectoryAsync(string path)
        {
            directories.Add(path);
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(directories.Contains(path));
        }

        public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }
}
