/*
 * Wraps WeakReference access so callers get null for a missing or collected target, and setting a
 * target creates the reference lazily through the ref parameter.
 */
using System;

namespace Tortezo
{
	public class SKUtils
	{
		public SKUtils ()
		{
		}

		public static object getWeakObject(WeakReference reference)
		{
			if (reference == null || reference.Target == null || !reference.IsAlive) {
				return null;
			}
			return reference.Target;
		}

		public static void setWeakObject(ref WeakReference reference, object obj)
		{
			if (reference == null) {
				reference = new WeakReference (obj);
			} else {
				reference.Target = obj;
			}
		}
	}
}
