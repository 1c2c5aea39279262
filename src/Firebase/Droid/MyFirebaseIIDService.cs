/*
 * Reports the device's push token to a server. When the instance ID token refreshes, the current
 * token is posted form-encoded, with the fields token and os set to Android, to the URL held in
 * LSAndroidSingleton. The reply's status and body are then logged.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Util;
using Firebase.Iid;
using Tortezo.Droid;

namespace Firebase.Droid
{
    /// <summary>
    /// The intent filter routes instance ID events to this service, and those events trigger
    /// OnTokenRefresh.
    /// </summary>
    [Service, IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        #region Fields
        const string TAG = "MyFirebaseIIDService";
        #endregion

        #region FirebaseInstanceIdService
        public override void OnTokenRefresh()
        {
            // The token is read from the shared instance at the moment the refresh event arrives.
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token: " + refreshedToken);

            SendRegistrationToServer(refreshedToken);
        }
        #endregion

        // Because this is async void, OnTokenRefresh returns before the post completes, and
        // exceptions must be caught here because they cannot reach the caller.
        private async void SendRegistrationToServer(string token)
        {
            try
            {
                var url = LSAndroidSingleton.Instance.pushServiceUrl;

                var arguments = new Dictionary<string, string>();
                arguments.Add("token", token);
                arguments.Add("os", "Android");

                // A new client is created per call and disposed with its response.
                using HttpClient httpClient = new HttpClient();
                HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, url);
                req.Content = new FormUrlEncodedContent(arguments);

                using HttpResponseMessage response = await httpClient.SendAsync(req);

                Log.Debug(TAG, "HTTP Status: " + response.StatusCode);
                string text = await response.Content.ReadAsStringAsync();
                Log.Debug(TAG, "HTTP Response: " + text);
            }
            catch (Exception ex)
            {
                // Failures such as a bad URL or a network error are only logged, and the token is
                // not sent again.
                Log.Debug(TAG, "HTTP ERROR: " + ex.Message);
            }
        }
    }
}
