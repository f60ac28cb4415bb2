/*
 * Base of the CodeBase wrappers that report errors. code4 holds the native engine handle, 0 until a
 * subclass sets it (Relate4set.init does). code4errorCode reads the engine's error code when passed
 * -5 and otherwise sets it, returning the code it had before.
 */
using System.Runtime.InteropServices;

namespace CodeBase
{
    public class Error4
    {
        protected int code4;

        public Error4()
        {
            code4 = 0;
        }

        [DllImport("c4dll.dll")]
        public static extern int code4errorCode([MarshalAs(UnmanagedType.I4)]int code4, [MarshalAs(UnmanagedType.I4)]int newCode);

        /// <summary>
        /// Sets errCode as the engine's error code and reports it; returns errCode.
        /// </summary>
        public int throwError(int errCode, int extraInfo)
        {
            return error4(code4, errCode, extraInfo);
        }
        [DllImport("c4dll.dll")]
        static extern int error4([MarshalAs(UnmanagedType.I4)]int code4, [MarshalAs(UnmanagedType.I4)]int errCode,
                                 [MarshalAs(UnmanagedType.I4)]int extraInfo);
    }
}
