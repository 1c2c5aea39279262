/*
 * Runs Host.Handle against a loopback PushServer and captured console output, checking what the
 * push services log and post. Token tests point the shared singleton's push URL before handling,
 * because the service reads the URL from there.
 */
using Stubs;
using Tortezo.Droid;
using Xunit;

public class PushServiceTests
{
    [Fact]
    public void TokenRefreshPostsTokenAndOsAndLogsTheAnswer()
    {
        var server = new PushServer();
        // The server picks a free port, so its URL is only known after it is constructed.
        LSAndroidSingleton.Instance.pushServiceUrl = server.Url;
        var lines = TortezoTests.Capture(() => Host.Handle("token a1"));
        Assert.Equal(new[] { "token=a1 os=Android" }, server.Registrations);
        Assert.Contains("D/MyFirebaseIIDService: Refreshed token: a1", lines);
        Assert.Contains("D/MyFirebaseIIDService: HTTP Status: OK", lines);
        Assert.Contains("D/MyFirebaseIIDService: HTTP Response: registered token=a1 os=Android", lines);
    }

    [Fact]
    public void UnreachablePushUrlLogsHttpErrorAndThrowsNothing()
    {
        // The test expects the post to this port to fail, so the last logged line must be the
        // error.
        LSAndroidSingleton.Instance.pushServiceUrl = "http://127.0.0.1:1/pnfw/register/";
        var lines = TortezoTests.Capture(() => Host.Handle("token b2"));
        Assert.StartsWith("D/MyFirebaseIIDService: HTTP ERROR: ", lines[^1]);
    }

    [Fact]
    public void MessageLogsFromAndBodyAndAnEmptyBodyWhenDataOnly()
    {
        var lines = TortezoTests.Capture(() =>
        {
            Host.Handle("message /topics/news Hello");
            // With no body the RemoteMessage has no notification, yet the expected log still
            // prints the body label with nothing after it.
            Host.Handle("message /topics/data");
        });
        Assert.Equal(new[]
        {
            "D/MyFirebaseMsgService: From: /topics/news",
            "D/MyFirebaseMsgService: Notification Message Body: Hello",
            "D/MyFirebaseMsgService: From: /topics/data",
            "D/MyFirebaseMsgService: Notification Message Body: ",
        }, lines);
    }
}
