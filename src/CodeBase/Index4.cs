/*
 * Opens a table's index, whose tags Tag4 then names; a failed open sets the engine's error code.
 */
using System.Runtime.InteropServices;

namespace CodeBase
{
    public class Index4
    {
        private int index;

        public Index4(Data4 data, string name)
        {
            index = i4open(data.dat(), name);
        }
        [DllImport("c4dll.dll")]
        static extern int i4open([MarshalAs(UnmanagedType.I4)]int data4, [MarshalAs(UnmanagedType.LPStr)]string name);
    }
}
