// Stand-in for Firebase's Android client (Firebase.Iid, Firebase.Messaging), which runs only on a
// device: the members the push services call, and a token and messages that the host's part sets.
namespace Firebase.Iid
{
    public class FirebaseInstanceIdService
    {
        public virtual void OnTokenRefresh()
        {
        }
    }

    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token { get; set; }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class RemoteMessage
    {
        readonly Notification notification;

        /// <summary>A null body makes a data-only message, which has no notification.</summary>
        public RemoteMessage(string from, string body)
        {
            From = from;
            notification = body == null ? null : new Notification(body);
        }

        public string From { get; }

        public Notification GetNotification() => notification;

        public class Notification
        {
            public Notification(string body)
            {
                Body = body;
            }

            public string Body { get; }
        }
    }
}
