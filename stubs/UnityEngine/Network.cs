// Stand-in for the Unity engine's legacy networking: a small loopback transport between player
// processes on this machine. A server listens on 127.0.0.1; RPCs travel as lines of the method name
// and its escaped string arguments, and run in the receiver's frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public enum NetworkConnectionError { NoError, ConnectionFailed, CreateSocketOrThreadFailure, EmptyConnectTarget }

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }

	public struct NetworkPlayer
	{
		internal int id;
		public string ipAddress;
	}

	public class NetworkView : Behaviour
	{
		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			// Arguments reach the receiver as strings, because each one is sent through ToString
			// and unescaped on arrival; Unity instead keeps int, float and its other supported
			// types.
			Network.Send(target, name + string.Concat(args.Select(a => "\t" + Uri.EscapeDataString(a.ToString()))));
		}
	}

	public static class MasterServer
	{
		/// <summary>
		/// This does nothing here, whereas Unity removes the host from the master server list.
		/// </summary>
		public static void UnregisterHost() { }
	}

	public static class Network
	{
		class Peer
		{
			public int id;
			public TcpClient client;
			public StreamWriter writer;
		}

		static TcpListener listener;
		static readonly List<Peer> peers = new List<Peer>();
		static readonly ConcurrentQueue<KeyValuePair<Peer, string>> received = new ConcurrentQueue<KeyValuePair<Peer, string>>();
		static int lastId;

		public static bool isClient { get { return listener == null && peers.Count > 0; } }
		public static NetworkPlayer player { get { return new NetworkPlayer { ipAddress = IPAddress.Loopback.ToString() }; } }
		public static NetworkPlayer[] connections
		{
			get { lock (peers) return peers.Select(p => new NetworkPlayer { id = p.id, ipAddress = "127.0.0.1" }).ToArray(); }
		}

		/// <summary>
		/// useNat is ignored here and the server listens only on the loopback address, unlike
		/// Unity.
		/// </summary>
		public static NetworkConnectionError InitializeServer(int connections, int port, bool useNat)
		{
			try
			{
				listener = new TcpListener(IPAddress.Loopback, port);
				listener.Start();
			}
			catch (SocketException)
			{
				listener = null;
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			TcpListener server = listener;
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = server.AcceptTcpClient();
						lock (peers)
							if (peers.Count < connections)
								Add(client);
							else
								client.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			return NetworkConnectionError.NoError;
		}

		/// <summary>Reaches only this machine: another address is refused.</summary>
		public static NetworkConnectionError Connect(string ip, int port)
		{
			IPAddress address;
			if (string.IsNullOrEmpty(ip))
				return NetworkConnectionError.EmptyConnectTarget;
			if (!IPAddress.TryParse(ip, out address) || !IPAddress.IsLoopback(address))
				return NetworkConnectionError.ConnectionFailed;
			var client = new TcpClient();
			try
			{
				if (!client.ConnectAsync(address, port).Wait(2000))
					throw new SocketException();
			}
			catch (Exception)
			{
				client.Close();
				return NetworkConnectionError.ConnectionFailed;
			}
			lock (peers)
				Add(client);
			return NetworkConnectionError.NoError;
		}

		static void Add(TcpClient client)
		{
			var peer = new Peer { id = ++lastId, client = client, writer = new StreamWriter(client.GetStream()) { AutoFlush = true } };
			peers.Add(peer);
			new Thread(() =>
			{
				try
				{
					var reader = new StreamReader(client.GetStream());
					string line;
					while ((line = reader.ReadLine()) != null)
						received.Enqueue(new KeyValuePair<Peer, string>(peer, line));
				}
				catch (Exception) { }
				received.Enqueue(new KeyValuePair<Peer, string>(peer, null));
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// sendDisconnectionNotification is ignored and the socket is simply closed; Unity can
		/// notify the player first.
		/// </summary>
		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
		{
			lock (peers)
				foreach (Peer p in peers.Where(p => p.id == target.id).ToArray())
				{
					p.client.Close();
					peers.Remove(p);
				}
		}

		public static void Disconnect()
		{
			if (listener != null)
				listener.Stop();
			listener = null;
			foreach (NetworkPlayer p in connections)
				CloseConnection(p, true);
		}

		internal static void Send(NetworkPlayer target, string line)
		{
			lock (peers)
				foreach (Peer p in peers.Where(p => p.id == target.id))
					try
					{
						p.writer.WriteLine(line);
					}
					catch (IOException) { }
		}

		/// <summary>Runs the calls that arrived, in the frame loop; a closed peer leaves connections.</summary>
		internal static void Receive()
		{
			KeyValuePair<Peer, string> item;
			while (received.TryDequeue(out item))
			{
				if (item.Value == null)
				{
					lock (peers)
						peers.Remove(item.Key);
					continue;
				}
				string[] parts = item.Value.Split('\t');
				object[] args = parts.Skip(1).Select(a => (object)Uri.UnescapeDataString(a)).ToArray();
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.GetComponent<NetworkView>() != null)
						foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
						{
							MethodInfo m = mb.GetType().GetMethod(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
							if (m != null && m.GetCustomAttribute<RPC>() != null)
								Engine.Call(mb, parts[0], args);
						}
			}
		}
	}
}
