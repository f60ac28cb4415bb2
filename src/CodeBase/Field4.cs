/*
 * Names one field of a table; str() gives its contents in the table's current record at full width.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace CodeBase
{
    public class Field4
    {
        private int field;

        public Field4(Data4 data, string fieldName)
        {
            field = d4field(data.dat(), fieldName);
        }
        [DllImport("c4dll.dll")]
        static extern int d4field([MarshalAs(UnmanagedType.I4)]int data4, [MarshalAs(UnmanagedType.LPStr)]string name);

        public string str()
        {
            int len = f4len(field);
            StringBuilder buff = new StringBuilder(len);
            f4strW(field, buff);
            return buff.ToString(0, len);
        }
        [DllImport("c4dll.dll")]
        static extern int f4len([MarshalAs(UnmanagedType.I4)]int field4);
        [DllImport("c4dll.dll")]
        static extern void f4strW([MarshalAs(UnmanagedType.I4)]int field4, StringBuilder buff);
    }
}
