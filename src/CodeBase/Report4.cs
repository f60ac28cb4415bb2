/*
 * Holds a native CodeBase report handle and forwards report calls to c4dll; report starts at 0.
 * retrieve must run first, because it is the only method that fills the handle. free releases the
 * handle and sets the field back to 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CodeBase
{
    public class Report4 : Error4
    {
        protected int report;

        public Report4()
        {
            report = 0;
        }

        public int doReport()
        {
            return report4do(report);
        }
        [DllImport("c4dll.dll")]
        static extern int report4do([MarshalAs(UnmanagedType.I4)]int report4);

        public void free(int freeRelate, int closeFiles)
        {
            // The last argument, printerFree, is always passed as 1; only the relation and
            // file-closing flags are up to the caller.
            report4freeLow(report, freeRelate, closeFiles, 1);
            report = 0;
        }
        [DllImport("c4dll.dll")]
        static extern void report4freeLow([MarshalAs(UnmanagedType.I4)]int report4, [MarshalAs(UnmanagedType.I4)]int freeRelate,
                                          [MarshalAs(UnmanagedType.I4)]int closeFiles, [MarshalAs(UnmanagedType.I4)]int printerFree);

        public int parent(IntPtr handle)
        {
            // The window handle is narrowed with ToInt32 to match the I4 marshalling of hWnd.
            return report4parent(report, handle.ToInt32());
        }
        [DllImport("c4dll.dll")]
        static extern int report4parent([MarshalAs(UnmanagedType.I4)]int report4,
                                        [MarshalAs(UnmanagedType.I4)]int hWnd);

        public void printerSelect()
        {
            report4printerSelect(report);
        }
        [DllImport("c4dll.dll")]
        static extern void report4printerSelect([MarshalAs(UnmanagedType.I4)]int report4);

        public int retrieve(ref Code4 code4, string fileName, int openFiles,
                                    string dataPath)
        {
            // The result is read from code4.errorCode after the call, and the returned report
            // handle itself is not checked here. A caller should test the returned code before
            // using the report.
            report = report4retrieve(code4.cod(), fileName, openFiles, dataPath);
            return code4.errorCode;
        }
        [DllImport("c4dll.dll")]
        static extern int report4retrieve([MarshalAs(UnmanagedType.I4)]int code4,
                                          [MarshalAs(UnmanagedType.LPStr)]string fileName,
                                          [MarshalAs(UnmanagedType.I4)]int openFiles,
                                          [MarshalAs(UnmanagedType.LPStr)]string dataPath);

        public int toScreen(int toScreen)
        {
            return report4toScreen(report, toScreen);
        }
        [DllImport("c4dll.dll")]
        static extern int report4toScreen(
                  [MarshalAs(UnmanagedType.I4)]int report4,
                  [MarshalAs(UnmanagedType.I4)]int toScreen);
    }
}
