/*
 * Names one tag of a table's open index; the handle is 0 when the table has no such tag.
 */
using System.Runtime.InteropServices;

namespace CodeBase
{
    public class Tag4
    {
        private int tag;

        public Tag4(Data4 data, string tagName)
        {
            tag = d4tag(data.dat(), tagName);
        }
        [DllImport("c4dll.dll")]
        static extern int d4tag([MarshalAs(UnmanagedType.I4)]int data4, [MarshalAs(UnmanagedType.LPStr)]string name);

        public int tg()
        {
            return tag;
        }
    }
}
