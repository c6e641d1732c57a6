/*
 * A media file on disk, its reader, and the byte buffer an upload body is built in.
 */
using System.IO;

namespace CodeBuilders {
  internal sealed class MediaFile {
    private readonly FileInfo file;

    public MediaFile(string path) {
      file = new FileInfo(path);
    }

    /// <summary>The file name without its folder.</summary>
    public string Name() {
      return file.Name;
    }

    /// <summary>The length in bytes.</summary>
    public long Length() {
      return file.Length;
    }

    public string FullName {
      get { return file.FullName; }
    }
  }

  internal sealed class FileReader {
    private readonly Stream stream;

    public FileReader(MediaFile file) {
      stream = File.OpenRead(file.FullName);
    }

    /// <summary>Fills the buffer as far as the file allows; 0 at the end.</summary>
    public int Read(byte[] buffer) {
      int total = 0, read;
      while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0) total += read;
      return total;
    }

    public void Close() {
      stream.Dispose();
    }
  }

  internal sealed class ByteStream : MemoryStream {
  }
}
