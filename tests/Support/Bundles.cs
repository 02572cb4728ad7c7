using System.IO;
using System.IO.Compression;

/// <summary>
/// Asset bundles as the stand-in engine reads them: a zip archive whose comment is the bundle's name.
/// </summary>
public static class Bundles
{
    public static byte[] Zip(string bundleName, string entryName, byte[] content)
    {
        var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
        {
            zip.Comment = bundleName;
            using (var entry = zip.CreateEntry(entryName).Open())
            {
                entry.Write(content, 0, content.Length);
            }
        }
        return stream.ToArray();
    }
}
