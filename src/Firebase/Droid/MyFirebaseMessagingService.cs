/*
 * Receives incoming Firebase messages through its messaging-event filter and only logs the sender
 * and the notification body; nothing is shown to the user.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Firebase.Messaging;

namespace Firebase.Droid
{
    [Service, IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        #region Fields
        const string TAG = "MyFirebaseMsgService";
        #endregion

        #region FirebaseMessagingService
        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(TAG, "From: " + message.From);
            // Data-only messages have no notification part, so the body logs as empty.
            Log.Debug(TAG, "Notification Message Body: " + message.GetNotification()?.Body);
        }
        #endregion
    }
}
