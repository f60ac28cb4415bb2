/*
 * Wraps a native expression handle from c4dll.dll, which is kept as an int in expr, where 0 means
 * no expression. An expression is parsed against a Data4 handle and then read as a double, a
 * string, its type, its null state or its truth value. free releases the handle and sets it back
 * to 0, and parse needs that zero before it will parse again.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace CodeBase
{
    public class Expr4
	{
		/// <summary>
		/// This is the native handle, and 0 means none has been parsed or it has been freed.
		/// </summary>
		private int expr;

		[DllImport("c4dll.dll")]
		private static extern int expr4parseLow([MarshalAs(UnmanagedType.I4)]
			int data4, [MarshalAs(UnmanagedType.LPStr)]
			string expression,
			[MarshalAs(UnmanagedType.I4)]
			int tagFile);

		[DllImport("c4dll.dll")]
		private static extern double expr4double([MarshalAs(UnmanagedType.I4)]
			int expr);

		[DllImport("c4dll.dll")]
		private static extern int expr4dataCB([MarshalAs(UnmanagedType.I4)]
			int expr);

		[DllImport("c4dll.dll")]
		private static extern void expr4freeCB([MarshalAs(UnmanagedType.I4)]
			int expr);

		[DllImport("c4dll.dll")]
		private static extern int expr4lenCB([MarshalAs(UnmanagedType.I4)]
			int expr);

		[DllImport("c4dll.dll")]
		private static extern short expr4nullLow([MarshalAs(UnmanagedType.I4)]
			int expr, [MarshalAs(UnmanagedType.I2)]
			short forAdd);

		[DllImport("c4dll.dll")]
		private static extern void expr4sourceW([MarshalAs(UnmanagedType.I4)]
			int expr,
			StringBuilder buff);

		[DllImport("c4dll.dll")]
		private static extern void expr4strW([MarshalAs(UnmanagedType.I4)]
			int expr,
			StringBuilder buff);

		[DllImport("c4dll.dll")]
		private static extern short expr4typeCB([MarshalAs(UnmanagedType.I4)]
			int expr);

		[DllImport("c4dll.dll")]
		private static extern int expr4true([MarshalAs(UnmanagedType.I4)]
			int expr);

		public Expr4()
		{
			expr = 0;
		}

		public Expr4(int ex)
		{
			expr = ex;
		}
		public int EXPR4
		{
			get
			{
				return expr;
			}

		}

		/// <summary>
		/// Parses directly, without the checks that parse applies.
		/// </summary>
		public Expr4(Data4 d, string expression)
		{
			expr = expr4parseLow(d.dat(), expression, 0);
		}
				
		public static explicit operator double (Expr4 a)
		{
			return expr4double(a.expr);
		}

		public Data4 data()
		{
			Data4 temp = new Data4(expr4dataCB(expr));
			return temp;
		}

		/// <summary>
		/// Zeroing the handle lets parse be called again on this object.
		/// </summary>
		public void free()
		{
			expr4freeCB(expr);
			expr = 0;
		}

		public int len()
		{
			return expr4lenCB(expr);
		}

		/// <summary>
		/// Refuses when the Data4 has no handle or when this object already holds an expression,
		/// returning the code from Error4.throwError. Otherwise it stores the new handle and
		/// returns the data's current error code.
		/// </summary>
		public int parse(Data4 db, string expression)
		{
			int rc ;
			if (db.dat()==0)
			{
				Error4 e = new Error4();
				rc = e.throwError(-970, 60027);
			}
			else if (expr != 0)
			{
				Error4 e = new Error4();
				rc = e.throwError(-910, 60025);
			}
			else
			{
				expr = expr4parseLow(db.dat(), expression, 0);
				rc = db.getErrorCode();
			}
			return rc ;
		}
		/// <summary>
		/// Returns 1 for any nonzero handle and 0 otherwise.
		/// </summary>
		public int isValid()
		{
			int rc ;
			if (expr == 0)
				rc = 0;
			else
				rc = 1;
			return rc;
		}
		public short isNull()
		{
			// The forAdd argument is always passed as 1.
			return expr4nullLow(expr, 1);
		}
		public string source()
		{
			// The source text is read into a buffer with a capacity of 512 characters.
			StringBuilder buff = new StringBuilder(512);
			expr4sourceW(expr, buff);
			return buff.ToString();
		}

		public string str()
		{
			// The buffer is sized to len(), and the result is cut to exactly len() characters.
			StringBuilder buff = new StringBuilder(len());
			expr4strW(expr, buff);
			return buff.ToString(0,len());
		}

		public char type()
		{
			return (char ) expr4typeCB(expr);
		}

		public int isTrue()
		{
			return expr4true(expr);
		}
	}
}
