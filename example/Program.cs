// The host's part, which Android plays on a device: finds each push service by the action in its
// [IntentFilter], as Android does, and hands it the token refreshes and messages read from standard
// input, one a line. With no argument it starts the push server stand-in; an argument gives another
// push URL instead.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Android.App;
using Firebase.Droid;
using Firebase.Iid;
using Firebase.Messaging;
using Stubs;
using Tortezo.Droid;

public static class Host
{
    public static void Main(string[] args)
    {
        LSAndroidSingleton.Instance.pushServiceUrl = args.Length > 0 ? args[0] : new PushServer().Url;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Handle(line);
        }
    }

    /// <summary>Handles "token &lt;value&gt;" or "message &lt;from&gt; [&lt;body&gt;]".</summary>
    public static void Handle(string line)
    {
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && words[0] == "token")
        {
            FirebaseInstanceId.Instance.Token = words[1];
            Looper.Run(Find<FirebaseInstanceIdService>("com.google.firebase.INSTANCE_ID_EVENT").OnTokenRefresh);
        }
        else if (words.Length > 1 && words[0] == "message")
        {
            var message = new RemoteMessage(words[1], words.Length > 2 ? words[2] : null);
            Looper.Run(() => Find<FirebaseMessagingService>("com.google.firebase.MESSAGING_EVENT").OnMessageReceived(message));
        }
        else
        {
            Console.Error.WriteLine("usage: token <value> | message <from> [<body>]");
        }
    }

    static T Find<T>(string action) =>
        (T)Activator.CreateInstance(typeof(MyFirebaseIIDService).Assembly.GetTypes().Single(type =>
            type.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Any(filter => filter.Actions.Contains(action))));
}

/// <summary>
/// Plays Android's main looper for one callback: runs it, then the continuations that its async work
/// posts back, until every operation it started has completed.
/// </summary>
class Looper : SynchronizationContext
{
    readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
    int operations;

    public override void Post(SendOrPostCallback callback, object state) => queue.Add((callback, state));

    public override void OperationStarted() => operations++;

    public override void OperationCompleted() => operations--;

    public static void Run(Action callback)
    {
        var looper = new Looper();
        var previous = Current;
        SetSynchronizationContext(looper);
        try
        {
            callback();
            while (looper.operations > 0)
            {
                var (next, state) = looper.queue.Take();
                next(state);
            }
        }
        finally
        {
            SetSynchronizationContext(previous);
        }
    }
}
