//
//  File :      SpecialCallbacks.cs
//

namespace evnerel.fusion {
  /// <summary>
  /// Callback adapters. LogWr passes each streamed message to its BaseModel's WriteStream.
  /// BreakCallback's progressCB returns 1 after BreakFlag(true) and 0 otherwise. KeyError is an
  /// exception that carries only a message.
  /// </summary>
  class LogWr : Stream {
    private BaseModel m;
    public LogWr(BaseModel m_) { m = m_; }
    public override void streamCB(string msg) { m.WriteStream(msg); }
  }

  class BreakCallback : Progress {
    private bool breaksolve = false;
    public BreakCallback() {}
    public void BreakFlag(bool f) { breaksolve = f; }
    public override int progressCB(callbackcode caller) { return breaksolve ? 1 : 0; }
  }

  class KeyError : System.Exception { public KeyError(string msg) : base(msg) {}  }
}
