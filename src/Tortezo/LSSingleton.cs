/*
 * Keeps one shared, lazily created object whose public fields hold the portal's domain, mobile
 * start URL, base URL and push-registration URL.
 */
namespace Tortezo
{
	public class LSSingleton
	{
		protected static LSSingleton instance;

        public string domainName = "www.portal.example";
        public string url = "https://www.portal.example/?mobile_apk=true";
        public string baseUrl = "https://www.portal.example";
        public string pushServiceUrl = "https://www.portal.example/pnfw/register/";

		public LSSingleton ()
		{
		}

		public static LSSingleton Instance {
			get {
				if (instance == null) {
					instance = new LSSingleton();
				}
				return instance;
			}
			// Replaces the shared object; assigning null makes the next read build a fresh one
			// with the default URLs.
			set {
				instance = value;
			}
		}
	}
}
