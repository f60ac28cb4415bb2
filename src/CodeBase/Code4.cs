/*
 * Wraps one native CodeBase engine instance, whose int handle the constructor gets from code4init.
 * autoOpen 0 keeps a table's index closed when the table opens. errorCode reads and sets the
 * engine's error code.
 */
using System.Runtime.InteropServices;

namespace CodeBase
{
    public class Code4
    {
        private int code4;

        public Code4()
        {
            code4 = code4init();
        }
        [DllImport("c4dll.dll")]
        static extern int code4init();

        public int autoOpen
        {
            set { code4autoOpen(code4, value); }
        }
        [DllImport("c4dll.dll")]
        static extern void code4autoOpen([MarshalAs(UnmanagedType.I4)]int code4, [MarshalAs(UnmanagedType.I4)]int autoOpen);

        public int errorCode
        {
            get { return Error4.code4errorCode(code4, -5); }
            set { Error4.code4errorCode(code4, value); }
        }

        public int cod()
        {
            return code4;
        }
    }
}
