/*
 * Wraps the native CodeBase relation calls for a Relate4set. Each public method passes the int
 * handle held in relate to the matching c4dll export and returns its result unchanged. The handle
 * comes from relate4init on a Data4 or from another Relate4, or stays 0 until init is called.
 * Handles and flags cross to the DLL as 32-bit ints. The free overloads release the native
 * relation and zero the handle, so the wrapper needs a new handle from init before further use.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CodeBase
{
    public class Relate4set : Relate4
    {
        public Relate4set(Data4 data)
        {
            relate = relate4init(data.dat());
        }

        public Relate4set()
        {
            relate = 0;
        }

        /// <summary>
        /// Copies the other wrapper's handle instead of creating a new relation, so both objects
        /// drive the same native relation. Freeing through one of them zeros only that object's
        /// field.
        /// </summary>
        public Relate4set(Relate4 r)
        {
            relate = r.rl();
        }


        [DllImport("c4dll.dll")]
        static extern int relate4init([MarshalAs(UnmanagedType.I4)]int data4);

        public int bottom()
        {
            return relate4bottom(relate);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4bottom([MarshalAs(UnmanagedType.I4)]int relate4);

        public void changed()
        {
            relate4changed(relate);
        }
        [DllImport("c4dll.dll")]
        static extern void relate4changed([MarshalAs(UnmanagedType.I4)]int relate4);

        public uint count()
        {
            return relate4count(relate);
        }
        [DllImport("c4dll.dll")]
        static extern uint relate4count([MarshalAs(UnmanagedType.I4)]int relate4);

        public int doAll()
        {
            return relate4doAll(relate);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4doAll([MarshalAs(UnmanagedType.I4)]int relate4);

        public int eof()
        {
            return relate4eof(relate);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4eof([MarshalAs(UnmanagedType.I4)]int relate4);

        /// <summary>
        /// Passes 0 as the second relate4free argument; free(int) lets the caller choose that
        /// value.
        /// </summary>
        public int free()
        {
            int a = relate4free(relate, 0);
            relate = 0;
            return a;
        }
        public int free(int p)
        {
            int a = relate4free(relate, p);
            relate = 0;
            return a;
        }
        [DllImport("c4dll.dll")]
        static extern int relate4free([MarshalAs(UnmanagedType.I4)]int relate4, int value);

        /// <summary>
        /// Unlike the Data4 constructor, this also records the data file's Code4 handle in code4.
        /// It then returns what Error4.code4errorCode reports for that handle with the argument -5.
        /// </summary>
        public int init(Data4 data)
        {
            relate = relate4init(data.dat());
            code4 = data.cod();
            return Error4.code4errorCode(code4, -5);
        }
        public int lockAdd()
        {
            return relate4lockAdd(relate);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4lockAdd([MarshalAs(UnmanagedType.I4)]int relate4);

        public int optimizeable()
        {
            return relate4optimizeable(relate);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4optimizeable([MarshalAs(UnmanagedType.I4)]int relate4);

        public int querySet(string p)
        {
            return relate4querySet(relate, p);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4querySet([MarshalAs(UnmanagedType.I4)]int relate4, [MarshalAs(UnmanagedType.LPStr)]string query);

        /// <summary>
        /// The step count l goes to relate4skip as given, so its sign and size are left to the
        /// native call.
        /// </summary>
        public int skip(int l)
        {
            return relate4skip(relate, l);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4skip([MarshalAs(UnmanagedType.I4)]int relate4, [MarshalAs(UnmanagedType.I4)]int l);

        public int skipEnable(int doEnable)
        {
            return relate4skipEnable(relate, doEnable);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4skipEnable([MarshalAs(UnmanagedType.I4)]int relate4, [MarshalAs(UnmanagedType.I4)]int doEnable);

        public int sortSet(string sort)
        {
            return relate4sortSet(relate, sort);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4sortSet([MarshalAs(UnmanagedType.I4)]int relate4, [MarshalAs(UnmanagedType.LPStr)]string sort);

        public int top()
        {
            return relate4top(relate);
        }
        [DllImport("c4dll.dll")]
        static extern int relate4top([MarshalAs(UnmanagedType.I4)]int relate4);
    }
}
