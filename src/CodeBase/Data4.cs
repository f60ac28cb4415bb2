/*
 * Wraps a native table handle. Data4(Code4, name) opens the table; a failed open leaves the handle 0
 * and sets the engine's error code. seek and skip move in the order of the selected tag and return
 * 0 while on a record; recNo is the record's number in the file, from 1.
 */
using System.Runtime.InteropServices;

namespace CodeBase
{
    public class Data4
    {
        private int data;

        public Data4(Code4 code, string name)
        {
            data = d4open(code.cod(), name);
        }
        [DllImport("c4dll.dll")]
        static extern int d4open([MarshalAs(UnmanagedType.I4)]int code4, [MarshalAs(UnmanagedType.LPStr)]string name);

        public Data4(int d)
        {
            data = d;
        }

        public int dat()
        {
            return data;
        }

        public int cod()
        {
            return d4codeBase(data);
        }
        [DllImport("c4dll.dll")]
        static extern int d4codeBase([MarshalAs(UnmanagedType.I4)]int data4);

        public int getErrorCode()
        {
            return Error4.code4errorCode(cod(), -5);
        }

        public int select(Tag4 tag)
        {
            return d4tagSelect(data, tag.tg());
        }
        [DllImport("c4dll.dll")]
        static extern int d4tagSelect([MarshalAs(UnmanagedType.I4)]int data4, [MarshalAs(UnmanagedType.I4)]int tag4);

        public int seek(string value)
        {
            return d4seek(data, value);
        }
        [DllImport("c4dll.dll")]
        static extern int d4seek([MarshalAs(UnmanagedType.I4)]int data4, [MarshalAs(UnmanagedType.LPStr)]string value);

        public int skip()
        {
            return d4skip(data, 1);
        }
        [DllImport("c4dll.dll")]
        static extern int d4skip([MarshalAs(UnmanagedType.I4)]int data4, [MarshalAs(UnmanagedType.I4)]int n);

        public int recNo()
        {
            return d4recNo(data);
        }
        [DllImport("c4dll.dll")]
        static extern int d4recNo([MarshalAs(UnmanagedType.I4)]int data4);

        /// <summary>
        /// Closes the table with its tags and fields, and zeroes the handle.
        /// </summary>
        public int close()
        {
            int rc = d4close(data);
            data = 0;
            return rc;
        }
        [DllImport("c4dll.dll")]
        static extern int d4close([MarshalAs(UnmanagedType.I4)]int data4);
    }
}
