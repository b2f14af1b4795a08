using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Mobile.Finance;
using Xunit;

// Windows Forms wants one test at a time on the thread that made the forms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the program's forms as a user would: menus, taps, dialogs.</summary>
internal static class Ui
{
    private static HttpListener quoteServer;

    private static Exception failure;

    static Ui()
    {
        // A failure inside a dialog would otherwise open Mono's error dialog and wait there.
        Application.ThreadException += (sender, e) => failure = e.Exception;
        // No test calls the service's own address.
        UseQuoteService();
    }

    /// <summary>Starts the stand-in quote service once and points the program at it.</summary>
    public static void UseQuoteService()
    {
        if (quoteServer == null)
        {
            int port = FreePort();
            quoteServer = QuoteServer.Start("http://127.0.0.1:" + port + "/", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "currencies.csv"));
            ServiceUrl = "http://127.0.0.1:" + port + QuoteServer.Path;
        }
        Environment.SetEnvironmentVariable("QUOTE_SERVICE_URL", ServiceUrl);
    }

    public static string ServiceUrl { get; private set; }

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>No saved list: the program starts empty.</summary>
    public static void ClearData()
    {
        File.Delete(PathHelper.GetResourcePath());
    }

    public static MainForm Start()
    {
        var form = new MainForm();
        form.Show();
        Pump(() => form.Visible);
        // Lets the timer's first check, made at once, reach the form.
        var settle = Stopwatch.StartNew();
        Pump(() => settle.ElapsedMilliseconds > 300);
        return form;
    }

    public static object Get(object target, string field)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
            if (info != null)
            {
                return info.GetValue(target);
            }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    public static object Call(object target, string method, params object[] args)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                return info.Invoke(target, args);
            }
        }
        throw new MissingMethodException(target.GetType().Name, method);
    }

    /// <summary>Clicks a menu item of a form, as the user picks it.</summary>
    public static void Pick(object form, string menuItemField)
    {
        ((MenuItem)Get(form, menuItemField)).PerformClick();
        Rethrow();
    }

    private static void Rethrow()
    {
        Exception caught = failure;
        failure = null;
        if (caught != null)
        {
            throw new Exception("failed in a dialog", caught);
        }
    }

    public static void Click(Control control)
    {
        Call(control, "OnClick", EventArgs.Empty);
    }

    /// <summary>Runs the message loop until the condition holds; fails after ten seconds.</summary>
    public static void Pump(Func<bool> until)
    {
        var watch = Stopwatch.StartNew();
        while (!until())
        {
            Rethrow();
            Assert.True(watch.ElapsedMilliseconds < 10000, "timed out waiting");
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    /// <summary>When a form of type T opens (a dialog or a message box), hands it to act once.</summary>
    public static void WhenOpen<T>(Action<T> act, Func<T, bool> which = null) where T : Form
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
            if (form != null)
            {
                timer.Dispose();
                try
                {
                    act(form);
                }
                catch (Exception ex)
                {
                    failure = ex;
                    form.Close();
                }
            }
        };
        timer.Start();
    }

    /// <summary>Answers the next message box with the given button and counts it.</summary>
    public static void Answer(DialogResult result, Action shown = null)
    {
        WhenOpen<Form>(box =>
        {
            box.DialogResult = result;
            shown?.Invoke();
        }, f => f.GetType().Name == "MessageBoxForm");
    }
}

/// <summary>Saved lists for the program to start with.</summary>
internal static class Saved
{
    public static Settings Entry(string code, string label, double fee)
    {
        var entry = new Settings();
        entry.SetCode(code);
        entry.SetLabel(label);
        entry.SetRate(1);
        entry.SetFee(fee);
        return entry;
    }

    public static ItemCollection List(params Settings[] entries)
    {
        var items = new ItemCollection();
        foreach (Settings entry in entries)
        {
            items.Add(entry);
        }
        items.SetTimestamp(DateTime.Now);
        CacheFile.SaveSnapshot(PathHelper.GetResourcePath(), items);
        return items;
    }

    public static string[] Labels()
    {
        return DataFileStore.Load().Cast<Settings>().Select(entry => entry.GetCode() + " " + entry.GetLabel()).ToArray();
    }
}
