// Test helper: a program of the build (the master server stand-in, the player) run as its own process under Mono,
// its output read as it comes; a player is driven with its commands; killed when disposed.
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

	// The player in a working folder (the game's files there), its Hall asking the master server at that port.
	public static Peer Player(string folder, int masterPort)
	{
		return new Peer(Built("player", "Player.exe"), "", folder, masterPort);
	}

	Peer(string exe, string args, string folder = null, int masterPort = 0)
	{
		var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
		{
			UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = folder ?? Directory.GetCurrentDirectory(),
		};
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		if (masterPort > 0)
			start.EnvironmentVariables["MASTER_SERVER_PORT"] = masterPort.ToString();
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

	int mark;

	// Sends a player a command and goes on; Screen() waits for what it printed. Drive two players at once this way.
	public void Send(string command)
	{
		mark = Output.Length;
		process.StandardInput.WriteLine(command);
		process.StandardInput.WriteLine("screen");
	}

	// What the player printed for the last command sent, once it is done (at most two minutes).
	public string Screen()
	{
		for (int i = 0; i < 1200 && !Output.Substring(mark).Contains("\n> screen\n") && !process.HasExited; i++)
			Thread.Sleep(100);
		string after = Output.Substring(mark);
		Assert.True(after.Contains("\n> screen\n"), "the player did not finish\n" + after);
		return after.Substring(0, after.IndexOf("\n> screen\n"));
	}

	public string Do(string command)
	{
		Send(command);
		return Screen();
	}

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
