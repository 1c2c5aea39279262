namespace Tortezo.Droid
{
	public class LSAndroidSingleton : LSSingleton
	{
		/// <summary>
		/// Shares LSSingleton's instance, replacing a plain LSSingleton on first read.
		/// </summary>
		public static new LSAndroidSingleton Instance {
			get {
				if (!(instance is LSAndroidSingleton)) {
					instance = new LSAndroidSingleton ();
				}
				return (LSAndroidSingleton)instance;
			}
		}
	}
}
