/*
 * Makes a uniquely named folder under the system temp path and deletes it with all its contents on
 * Dispose; File only builds a path inside it and creates nothing.
 */
using System;
using System.IO;

namespace DataModel.Tests
{
    /// <summary>
    /// A temporary folder for the files a test writes, deleted afterwards.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public TempFolder()
        {
            // The GUID in N format gives 32 hex digits without hyphens, so each instance gets its
            // own folder.
            this.Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DataModelTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.Path);
        }

        public string Path { get; private set; }

        public string File(string name)
        {
            return System.IO.Path.Combine(this.Path, name);
        }

        public void Dispose()
        {
            // The recursive delete can throw IOException while a file inside is still open.
            Directory.Delete(this.Path, true);
        }
    }
}
