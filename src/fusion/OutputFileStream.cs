//
//  File :      OutputFileStream.cs
//

namespace evnerel.fusion {
  /// <summary>
  /// Chainable text writer over a StreamWriter opened on the given file. Each Write formats its
  /// value through the "{0}" pattern and returns the same object, so calls can be chained. Lf ends
  /// the current line, and Close must be called to flush and release the file.
  /// </summary>
  public class OutputFileStream {
    private System.IO.StreamWriter sw;

    public OutputFileStream(string filename) {
      sw = new System.IO.StreamWriter(filename);
    }
    
    public OutputFileStream Write(string v){ sw.Write("{0}",v); return this; }
    public OutputFileStream Write(int v){ sw.Write("{0}",v); return this; }
    public OutputFileStream Write(long v) { sw.Write("{0}",v); return this; }
    public OutputFileStream Write(double v) { sw.Write("{0}",v); return this; }
    
    
    public OutputFileStream Lf() { sw.WriteLine(string.Empty); return this; }

    public void Close() { sw.Close(); }
  }


}
