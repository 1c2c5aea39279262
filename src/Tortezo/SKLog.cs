/*
 * Writes log lines to the console with a level prefix. Calls go either through static methods or
 * through an instance that adds a bracketed source name, taken from the caller's type, a given
 * string or an object's type. Every debug entry point is empty, and the debug level is filtered
 * before formatting. As a result, only info, warning and error lines reach the console.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Tortezo
{
	public class SKLog
	{
		string _name = "";

		public SKLog ()
		{
			try {
				// Frame 1 is the method that called this constructor, so the name becomes its
				// declaring type; any failure leaves the name empty.
				StackFrame frame = new StackFrame (1);
				var method = frame.GetMethod ();
				_name = method.DeclaringType.Name;
			} catch (Exception ex) {
				Console.WriteLine (ex.Message);
			}
		}

		public SKLog (string name)
		{
			if (name != null) {
				_name = name;
			}
		}

		public SKLog(object obj)
		{
			if (obj != null) {
				_name = obj.GetType ().Name;
			}
		}

		/// <summary>
		/// A level outside the four cases gets an empty prefix.
		/// </summary>
		static string stringForErrorLevel(SKLOGLEVEL level)
		{
			string str = "";
			switch (level) {
			case SKLOGLEVEL.SKLOGLEVEL_DEBUG:
				str = "DEBUG: ";
				break;
			case SKLOGLEVEL.SKLOGLEVEL_INFO:
				str = "INFO: ";
				break;
			case SKLOGLEVEL.SKLOGLEVEL_WARNING:
				str = "WARNING: ";
				break;
			case SKLOGLEVEL.SKLOGLEVEL_ERROR:
				str = "ERROR: ";
				break;
			}
			return str;
		}

		static void writeLog(string formattedMessage)
		{
			Console.WriteLine (formattedMessage);
		}

		#region static
		public static void log()
		{
		}

		public static void log(SKLOGLEVEL level, string message)
		{
			if (level == SKLOGLEVEL.SKLOGLEVEL_DEBUG) {
				return;
			}

			writeLog (SKLog.stringForErrorLevel (level) + message);
		}

		/// <summary>
		/// This routes to the empty debug overload, so exceptions passed here are never written.
		/// </summary>
		public static void log(Exception e)
		{
			debug (e);
		}

		public static void debug(Exception e)
		{
		}

		public static void info(Exception e)
		{
			log (SKLOGLEVEL.SKLOGLEVEL_INFO, e.Message);
		}

		public static void warning(Exception e)
		{
			log (SKLOGLEVEL.SKLOGLEVEL_WARNING, e.Message);
		}

		public static void error(Exception e)
		{
			// Only this path includes the stack trace, appended right after the message with no
			// separator.
			log (SKLOGLEVEL.SKLOGLEVEL_ERROR, e.Message + e.StackTrace);
		}

		public static void debug(string message)
		{
		}

		public static void info(string message)
		{
			log (SKLOGLEVEL.SKLOGLEVEL_INFO, message);
		}

		public static void warning(string message)
		{
			log (SKLOGLEVEL.SKLOGLEVEL_WARNING, message);
		}

		public static void error(string message)
		{
			log (SKLOGLEVEL.SKLOGLEVEL_ERROR, message);
		}
		#endregion

		#region instance
		public void ilog()
		{
		}

		public void ilog(SKLOGLEVEL level, string message)
		{
			if (level == SKLOGLEVEL.SKLOGLEVEL_DEBUG) {
				return;
			}
			// For example, level INFO, name Foo and message hi give "INFO: [Foo]hi".
			writeLog (SKLog.stringForErrorLevel (level) + "[" + _name + "]" + message);
		}

		/// <summary>
		/// Unlike the static overload, this logs the exception at error level, without its stack
		/// trace.
		/// </summary>
		public void ilog(Exception e)
		{
			ilog (SKLOGLEVEL.SKLOGLEVEL_ERROR, e.Message);
		}

		public void idebug(string message)
		{
		}

		public void iinfo(string message)
		{
			ilog (SKLOGLEVEL.SKLOGLEVEL_INFO, message);
		}

		public void iwarning(string message)
		{
			ilog (SKLOGLEVEL.SKLOGLEVEL_WARNING, message);
		}

		public void ierror(string message)
		{
			ilog (SKLOGLEVEL.SKLOGLEVEL_ERROR, message);
		}
		#endregion

	}
}
