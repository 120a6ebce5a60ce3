/*
 * Defines library exception types: a warning carrying a result code and optional text, and
 * exceptions for null arrays, arrays that are too short, and callbacks bound to a second object.
 * The array-length and callback exceptions override both ToString and Message to return the same
 * text.
 */
using System;

namespace evnerel
{
    public class Warning : Exception
    {
        public Warning( evnerel.rescode _code) : base(_code, null) {}
        public Warning( evnerel.rescode _code, string msg) : base(_code,msg) {}
    }

    public class NullArrayException : EvnerelException
    {
        public NullArrayException(string msg) : base(msg) {}
    }

    public class ArrayLengthException : EvnerelException
    {
        private string _funcname;
        private string _parmname;

        public ArrayLengthException(string funcname, string parmname)
        {
            _funcname = funcname;
            _parmname = parmname;
        }

        override public string ToString()
        {
            // StackTrace is null until the exception has been thrown, and concatenating null adds
            // nothing, so text built before a throw ends with just the newline.
            return "The array '" + _parmname + "' is too short in call to function '" + _funcname + "'\n" + StackTrace;
        }

        override public String Message
        {
            get
            {
                return "The array '" + _parmname + "' is too short in call to function '" + _funcname + "'\n" + StackTrace;
            }
        }
    }

    public class CallbackConnectException : EvnerelException
    {
        public CallbackConnectException() {}

        override public string ToString()
        {
            return "Callback object already connected to a different object.";
        }

        override public String Message
        {
            get
            {
                return "Callback object already connected to a different object.";
            }
        }

    }
}
