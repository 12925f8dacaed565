// Stands in for the content portal's catalogue: its items are the .tewzip files of one folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Platform
{
    public class CatalogueItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>3 (symbol) for an archive holding an entry under symbols/, else 1.</summary>
        public int TypeId { get; set; }
        public string Path { get; set; }
        public string FileName { get; set; }
        public long Length { get; set; }
        /// <summary>Creation time of the file in Unix milliseconds.</summary>
        public long CreationDate { get; set; }
    }

    public static class Catalogue
    {
        /// <summary>The *.tewzip files of the folder sorted by file name; item id is the 1-based index.</summary>
        public static List<CatalogueItem> Read(string folder)
        {
            var paths = Directory.GetFiles(folder, "*.tewzip").OrderBy(System.IO.Path.GetFileName, StringComparer.Ordinal).ToList();
            return paths.Select((path, index) => new CatalogueItem
            {
                Id = index + 1,
                Name = System.IO.Path.GetFileNameWithoutExtension(path),
                TypeId = IsSymbol(path) ? 3 : 1,
                Path = path,
                FileName = System.IO.Path.GetFileName(path),
                Length = new FileInfo(path).Length,
                CreationDate = new DateTimeOffset(File.GetCreationTimeUtc(path)).ToUnixTimeMilliseconds()
            }).ToList();
        }

        private static bool IsSymbol(string path)
        {
            using (ZipArchive archive = ZipFile.OpenRead(path))
            {
                return archive.Entries.Any(entry => entry.FullName.StartsWith("symbols/", StringComparison.Ordinal));
            }
        }
    }
}
