/*
 * Tests the shared singleton, SKLog's static and instance logging, and SKUtils' weak-reference
 * helpers, reading output through Capture, which swaps Console.Out for a StringWriter.
 */
using System;
using System.IO;
using System.Text;
using Tortezo;
using Tortezo.Droid;
using Xunit;

// The tests capture standard output, which is one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TortezoTests
{
	internal static string[] Capture (Action action)
	{
		var previous = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (previous);
		}
		// The previous writer is restored in finally even if the action throws, and empty entries
		// are dropped, so no blank lines come back.
		return output.ToString ().Split (Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void AndroidSingletonSharesTheInstanceAndNullBringsDefaultsBack ()
	{
		// Clearing the instance first keeps this test from depending on what earlier tests stored
		// there.
		LSSingleton.Instance = null;
		LSSingleton.Instance.pushServiceUrl = "plain";
		var android = LSAndroidSingleton.Instance;
		Assert.Same (android, LSSingleton.Instance);
		LSSingleton.Instance.pushServiceUrl = "set";
		Assert.Equal ("set", LSAndroidSingleton.Instance.pushServiceUrl);
		LSSingleton.Instance = null;
		Assert.Equal ("https://www.portal.example/pnfw/register/", LSAndroidSingleton.Instance.pushServiceUrl);
	}

	[Fact]
	public void StaticLogWritesLevelAndMessageAndDropsDebug ()
	{
		Exception thrown;
		try {
			// Throwing and catching gives the exception a stack trace to compare against.
			throw new InvalidOperationException ("boom");
		} catch (Exception e) {
			thrown = e;
		}
		var lines = Capture (() => {
			SKLog.debug ("d");
			SKLog.log (SKLOGLEVEL.SKLOGLEVEL_DEBUG, "d");
			SKLog.log (thrown);
			SKLog.info ("i");
			SKLog.warning ("w");
			SKLog.error ("e");
			SKLog.error (thrown);
		});
		// Both debug calls and log(thrown) write nothing, so only error(thrown) adds the message
		// with its trace appended, and the multi-line tail is rejoined before comparing.
		Assert.Equal (new[] { "INFO: i", "WARNING: w", "ERROR: e" }, lines[..3]);
		Assert.Equal ("ERROR: boom" + thrown.StackTrace, string.Join (Environment.NewLine, lines[3..]));
	}

	[Fact]
	public void InstanceLogNamesTheGivenStringTheObjectTypeOrTheCallingClass ()
	{
		var unnamed = new SKLog ();
		var lines = Capture (() => {
			new SKLog ("Named").idebug ("d");
			new SKLog ("Named").iinfo ("i");
			new SKLog (new StringBuilder ()).iwarning ("w");
			unnamed.ierror ("e");
			unnamed.ilog (new Exception ("boom"));
		});
		// The bracketed name is the given string, the passed object's type name, or the class that
		// called the parameterless constructor; idebug writes nothing.
		Assert.Equal (new[] { "INFO: [Named]i", "WARNING: [StringBuilder]w", "ERROR: [TortezoTests]e", "ERROR: [TortezoTests]boom" }, lines);
	}

	[Fact]
	public void WeakObjectIsCreatedRetargetedAndNullOnceCollected ()
	{
		WeakReference reference = null;
		Assert.Null (SKUtils.getWeakObject (reference));
		var first = new object ();
		SKUtils.setWeakObject (ref reference, first);
		var created = reference;
		Assert.Same (first, SKUtils.getWeakObject (reference));
		SKUtils.setWeakObject (ref reference, "second");
		// Setting again retargets the existing WeakReference instead of creating a new one.
		Assert.Same (created, reference);
		Assert.Same ("second", SKUtils.getWeakObject (reference));
		SetUnreferenced (reference);
		GC.Collect ();
		Assert.Null (SKUtils.getWeakObject (reference));

		// The new object is reachable only through the weak reference, so GC.Collect can reclaim
		// it.
		static void SetUnreferenced (WeakReference reference) => SKUtils.setWeakObject (ref reference, new object ());
	}
}
