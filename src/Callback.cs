/*
 * Defines abstract bases that callers subclass to receive responses with a result code, streamed
 * text, progress calls, numeric information arrays and solution vectors of doubles. Their connect
 * and disconnect methods are empty virtual hooks, so they do nothing unless a subclass overrides
 * them. StreamPrinter is the only concrete class shown.
 */
using System;

namespace evnerel
{
    public abstract class Callback
    {
       // The constructor is protected to prevent users from
       // instantiating the class
       protected Callback()
       {
       }
    }

    public abstract class Response
    {
         abstract public rescode responseCB(rescode r, string msg);
         public virtual void connect(Task task) {}
         public virtual void disconnect() {}
    }

    public abstract class Stream : Callback
    {
        abstract public void streamCB(string msg);
        public virtual void connect(Task task, streamtype whichstream) {}
        public virtual void connect(evnerel.Env env, streamtype whichstream) {}
        public virtual void connect(streamtype whichstream) {}
        public virtual void disconnect() {}
    }

    public class StreamPrinter : Stream
    {
        bool do_print;
        public StreamPrinter(bool do_print)
        {
            this.do_print = do_print;
        }

        public override void streamCB(string msg)
        {
            // When do_print is false every message is dropped; the format string writes the text
            // as is, with no newline added, so messages must carry their own line breaks.
            if ( do_print )
                Console.Write("{0}",msg);
        }
    }

    public abstract class Progress : Callback
    {
       abstract public int progressCB(callbackcode caller);
    }

    public abstract class DataCallback : evnerel.Callback
    {
        abstract public int callback(evnerel.callbackcode caller,
              double[] dinf,
              int[]    iinf,
              long[]   liinf);
    }

    public abstract class ItgSolutionCallback : evnerel.Callback
    {
        abstract public void callback(double[] xx);
    }
}
