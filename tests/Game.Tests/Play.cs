using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as ./start does, for the job tests: the game server stand-in on a free loopback port, the
/// host's scenes, and typed commands.
/// </summary>
public sealed class Play : IDisposable
{
	static Process server;
	static bool exitHooked;

	/// <summary>A new player, or with relaunch the same data folder's player (prefs, sign-in, server state) again.</summary>
	public Play(bool reachableServer = true, bool relaunch = false)
	{
		if (!relaunch) File.Delete(Path.Combine(Application.persistentDataPath, "server-state.json"));
		string url = reachableServer ? StartServer() : "http://127.0.0.1:" + FreePort();
		Environment.SetEnvironmentVariable("GAME_BASE_URL", url);
		Environment.SetEnvironmentVariable("GAME_TOURN_BASE_URL", url);
		Engine.Reset();
		if (!relaunch)
		{
			PlayerPrefs.DeleteAll();
			// A new player: the sign-in service's session ends with the last game.
			Facebook.Unity.FB.LogOut();
		}
		Host.Scenes.Install();
		SceneManager.LoadScene("Start");
		Host.Program.Wait(1f);
	}

	/// <summary>Runs typed commands (send, wait) as the host reads them.</summary>
	public Play Do(params string[] commands)
	{
		foreach (string command in commands) Host.Program.Execute(command);
		return this;
	}

	/// <summary>Start-up to the home screen, as a new player does.</summary>
	public Play ToHome()
	{
		return Do("wait 15", "send Open OpenLoginPanel", "wait 3", "send Open OpenHomePage", "wait 5",
			"send DailyReward SelectAnswer", "wait 3");
	}

	public string Screen { get { return Host.Scenes.Describe(); } }

	public void Dispose()
	{
		Engine.Reset();
	}

	/// <summary>A new server for each game, so one test's players never reach another's boards.</summary>
	static string StartServer()
	{
		if (server != null && !server.HasExited) server.Kill();
		int port = FreePort();
		string dll = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "GameServer", "bin", "Debug", "net10.0", "GameServer.dll");
		server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " --data \"" + Application.persistentDataPath + "\" --exit-on-stdin-close")
			{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
		server.StandardOutput.ReadLine();
		if (server.Id > 0 && !exitHooked)
		{
			exitHooked = true;
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(); } catch (Exception) { } };
		}
		return "http://127.0.0.1:" + port;
	}

	static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}
