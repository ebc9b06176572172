/*
 * Checks that Settings gives one shared instance and keeps the sound flag through a save and a
 * simulated restart. Also checks that Inet.InternetEnabled reports true only for a 2xx reply,
 * through a throwaway local proxy.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void GetInstanceGivesOneObject()
    {
        Assert.Same(Settings.GetInstance(), Settings.GetInstance());
    }

    [Fact]
    public void SoundSettingLastsToTheNextStart()
    {
        var settings = Settings.GetInstance();
        // A fresh temp folder holds no PlayerPrefs file from earlier runs; the Reset after it
        // drops cached values, so they are read from this folder.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Host.Reset();
        settings.IsSoundEnabled = true;
        settings.LoadSettings();
        Assert.True(settings.IsSoundEnabled);
        foreach (var saved in new[] { true, false })
        {
            settings.IsSoundEnabled = saved;
            settings.SaveSettings();
            // Flipping the flag means the load must restore the saved value; Reset stands in for a
            // restart, so the assert holds only if the value reached the file.
            settings.IsSoundEnabled = !saved;
            Host.Reset();
            settings.LoadSettings();
            Assert.Equal(saved, settings.IsSoundEnabled);
        }
    }
}

public class InetTests
{
    [Fact]
    public void InternetEnabledNeedsA2xxReply()
    {
        Assert.True(Reply("200 OK"));
        Assert.True(Reply("299 Other"));
        Assert.False(Reply("404 Not Found"));
        Assert.False(Reply(null));
    }

    /// <summary>Checks the connection through a proxy on 127.0.0.1 that gives the status, or that nothing listens on.</summary>
    static bool Reply(string status)
    {
        // Port 0 lets the system pick a free port; when status is null the listener stops at once,
        // so the connection is refused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        if (status == null) listener.Stop();
        var proxy = status == null ? Task.CompletedTask : Task.Run(() =>
        {
            using var client = listener.AcceptTcpClient();
            var stream = client.GetStream();
            stream.Read(new byte[4096]);
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"));
        });
        try
        {
            return Inet.InternetEnabled();
        }
        finally
        {
            // Waiting first keeps the listener open until the fake proxy has answered.
            proxy.Wait();
            listener.Stop();
        }
    }
}
