// Test helper: a program of the build (the master server stand-in, the player) run as its own process under Mono,
// its output read as it comes; killed when disposed.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

sealed class Peer : IDisposable
{
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();

	// A program built beside the tests: root/PROJECT/bin/CONFIG/TFM/NAME, as the tests are in root/tests/bin/CONFIG/TFM.
	static string Built(string project, string name)
	{
		var tests = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(Peer).Assembly.CodeBase).LocalPath));
		string root = tests.Parent.Parent.Parent.Parent.FullName;
		return Path.Combine(root, project, "bin", tests.Parent.Name, tests.Name, name);
	}

	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	// The master server stand-in on 127.0.0.1 at a port, once it listens.
	public static Peer MasterServer(int port)
	{
		var peer = new Peer(Built(Path.Combine("stubs", "MasterServer"), "MasterServer.exe"), port.ToString());
		peer.WaitFor("listening");
		return peer;
	}

	Peer(string exe, string args)
	{
		var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
		{
			UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
		};
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		process = Process.Start(start);
		process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
		process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	// Waits (at most a minute) until the program has printed the text.
	public void WaitFor(string text)
	{
		for (int i = 0; i < 600 && !Output.Contains(text) && !process.HasExited; i++)
			Thread.Sleep(100);
		Assert.True(Output.Contains(text), "not printed: " + text + "\n" + Output);
	}

	public string Output { get { lock (output) return output.ToString(); } }

	public void Dispose()
	{
		try
		{
			if (!process.HasExited)
				process.Kill();
			process.WaitForExit(5000);
		}
		catch (InvalidOperationException)
		{
		}
		process.Dispose();
	}
}
