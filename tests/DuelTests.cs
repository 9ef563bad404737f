/*
 * Plays a LAN duel between this test process, as host, and a second player process on the same
 * machine, as guest. Peer starts that process and turns each console command into a call that
 * returns the screen text it printed, while the host is driven in-process through Play and Player.
 * Sleeps give network messages time to arrive before each side's screen is read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class DuelTests
{
	/// <summary>A second player process on this machine, driven through its console.</summary>
	class Peer : IDisposable
	{
		readonly Process process;

		public Peer()
		{
			var start = new ProcessStartInfo("dotnet", "\"" + typeof(Player).Assembly.Location + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			// The peer gets its own data directory, Play.Data with "-peer" appended, so the two
			// processes don't share stored files.
			start.Environment["MAHJONG_DATA"] = Play.Data + "-peer";
			process = Process.Start(start);
			// Standard error is drained and dropped, because an unread redirected pipe can fill
			// and stall the child.
			process.ErrorDataReceived += (s, e) => { };
			process.BeginErrorReadLine();
			// Consumes the startup output, so the first Do returns only its own command's output.
			Read();
		}

		// The player answers an unknown command with its command list: that line ends the answer.
		string Read()
		{
			// "?" is also sent after every command, so the reply collects that command's output up
			// to the list line. A null line, once the process has closed its output, ends the loop
			// too.
			process.StandardInput.WriteLine("?");
			var text = new StringBuilder();
			string line;
			while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("commands:"))
				text.AppendLine(line);
			return text.ToString();
		}

		public string Do(string command)
		{
			process.StandardInput.WriteLine(command);
			return Read();
		}

		public void Dispose()
		{
			process.StandardInput.WriteLine("quit");
			process.WaitForExit(10000);
		}
	}

	/// <summary>
	/// Keeps only tile lines, so two screens compare by layout alone.
	/// </summary>
	static string Tiles(string screen)
	{
		return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("tile(Clone)")));
	}

	[Fact]
	public void DuelSendsTheLayoutAndTheMovesAndTheOtherSideLosesAtZero()
	{
		Play.Start();
		Play.Tap("new game");
		Assert.StartsWith("== Multiplayer", Play.Tap("lan"));
		Play.Tap("connect game");
		Play.Tap("textPlace");
		Player.Do("type 127.0.0.1");
		Assert.Contains("\"Connection error\"", Play.Tap("connect"));
		Player.Do("tap 400 300");
		Assert.Contains("\"Create game\"", Play.Tap("cancel"));
		Assert.Contains("\"Your IP: 127.0.0.1\"", Play.Tap("create game"));
		try
		{
			using (var peer = new Peer())
			{
				foreach (string command in new[] { "tap 400 352", "tap 400 240", "tap 400 202", "tap 400 259", "type 127.0.0.1", "tap 306 165" })
					peer.Do(command);
				Thread.Sleep(300);
				Assert.StartsWith("== Game", Player.Do("wait 0.1"));
				Thread.Sleep(300);
				string other = peer.Do("wait 0.1");
				Assert.StartsWith("== Game", other);
				Assert.Equal(Tiles(Player.Print()), Tiles(other));
				Assert.Contains("timer \"3\"", other);
				Assert.DoesNotContain("save [save]", other);

				Player.Do("wait 4");
				var seen = new StringBuilder();
				Tile[] pair;
				while ((pair = Play.Pair()) != null)
				{
					Play.Remove(pair);
					Thread.Sleep(30);
					seen.Append(peer.Do("wait 0.02"));
				}
				Assert.Contains("moves \"Moves: 71\" 644", seen.ToString());
				foreach (WhatText alarm in new[] { WhatText.Last32, WhatText.Last10, WhatText.Last2 })
					Assert.Contains(Texts.GetText(alarm).Replace("\n", "\\n"), seen.ToString());
				Assert.Contains("\"You won!\"", Player.Do("wait 1.5"));
				Thread.Sleep(300);
				Assert.Contains("\"You lost!\"", peer.Do("wait 1.5"));
			}
			Thread.Sleep(300);
			Assert.Contains("\"Disconnected\"", Player.Do("wait 0.5"));
		}
		finally
		{
			// Runs even when an assertion fails, so later tests don't start with a live
			// connection.
			Network.Disconnect();
		}
	}
}
