// Stand-in for the parts of Unity's UnityEngine.Networking that the network managers call and the
// requests read: not Unity itself, a small replacement over TCP. A message travels as its type
// (Int16) and its string. Received messages and connect, disconnect and error notices go to their
// handlers on the main thread, at the start of a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine.Networking
{
	public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

	public static class MsgType
	{
		public const short Connect = 32;
		public const short Disconnect = 33;
		public const short Error = 34;
	}

	public abstract class MessageBase
	{
		public abstract string Serialize();
		public abstract void Deserialize(string data);
	}

	public static class NetworkSystem
	{
		public class StringMessage : MessageBase
		{
			public string value;

			public StringMessage()
			{
			}

			public StringMessage(string value)
			{
				this.value = value;
			}

			public override string Serialize()
			{
				return value;
			}

			public override void Deserialize(string data)
			{
				value = data;
			}
		}
	}

	public class NetworkMessage
	{
		public short msgType;
		public NetworkConnection conn;
		internal string data;

		public T ReadMessage<T>() where T : MessageBase, new()
		{
			T msg = new T();
			msg.Deserialize(data);
			return msg;
		}
	}

	/// <summary>One end of a TCP connection; a thread reads its messages and hands them on.</summary>
	public class NetworkConnection
	{
		private static int lastId;

		public readonly int connectionId = Interlocked.Increment(ref lastId);
		private readonly TcpClient tcp;
		private readonly BinaryWriter writer;
		private volatile bool closedHere;

		internal NetworkConnection(TcpClient tcp, Dictionary<short, NetworkMessageDelegate> handlers, Action onLost)
		{
			this.tcp = tcp;
			writer = new BinaryWriter(tcp.GetStream());
			new Thread(() => Read(handlers, onLost)) { IsBackground = true }.Start();
		}

		public bool Send(short msgType, MessageBase msg)
		{
			try
			{
				lock (writer)
				{
					writer.Write(msgType);
					writer.Write(msg.Serialize() ?? string.Empty);
					writer.Flush();
				}
				return true;
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
				return false;
			}
		}

		public void Disconnect()
		{
			closedHere = true;
			tcp.Close();
		}

		private void Read(Dictionary<short, NetworkMessageDelegate> handlers, Action onLost)
		{
			BinaryReader reader = new BinaryReader(tcp.GetStream());
			try
			{
				while (true)
				{
					NetworkMessage msg = new NetworkMessage { msgType = reader.ReadInt16(), conn = this };
					msg.data = reader.ReadString();
					Notify(handlers, msg.msgType, msg);
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
				if (closedHere) return;
				tcp.Close();
				onLost();
				Notify(handlers, MsgType.Disconnect, new NetworkMessage { msgType = MsgType.Disconnect, conn = this });
			}
		}

		internal static void Notify(Dictionary<short, NetworkMessageDelegate> handlers, short msgType, NetworkMessage msg)
		{
			Player.Post(() =>
			{
				if (handlers.TryGetValue(msgType, out NetworkMessageDelegate handler)) handler(msg);
			});
		}
	}

	/// <summary>The server: listens on a port and answers through the handlers registered per type.</summary>
	public static class NetworkServer
	{
		private static readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
		private static readonly List<NetworkConnection> live = new List<NetworkConnection>();
		private static TcpListener listener;

		public static bool active { get { return listener != null; } }

		/// <summary>The connections open now.</summary>
		public static List<NetworkConnection> connections
		{
			get { lock (live) return new List<NetworkConnection>(live); }
		}

		public static void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			handlers[msgType] = handler;
		}

		/// <summary>False when the port can't be had.</summary>
		public static bool Listen(int serverPort)
		{
			TcpListener l = new TcpListener(IPAddress.Any, serverPort);
			try
			{
				l.Start();
			}
			catch (SocketException)
			{
				return false;
			}
			listener = l;
			new Thread(() => Accept(l)) { IsBackground = true }.Start();
			return true;
		}

		private static void Accept(TcpListener l)
		{
			try
			{
				while (true)
				{
					TcpClient tcp = l.AcceptTcpClient();
					NetworkConnection conn = null;
					lock (live)
					{
						conn = new NetworkConnection(tcp, handlers, () => { lock (live) live.Remove(conn); });
						live.Add(conn);
					}
					NetworkConnection.Notify(handlers, MsgType.Connect, new NetworkMessage { msgType = MsgType.Connect, conn = conn });
				}
			}
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
			{
				// the listener was stopped
			}
		}

		public static void Shutdown()
		{
			if (listener == null) return;
			listener.Stop();
			listener = null;
			foreach (NetworkConnection conn in connections) conn.Disconnect();
			lock (live) live.Clear();
		}
	}

	/// <summary>A client: one connection to a server, with handlers registered per message type.</summary>
	public class NetworkClient
	{
		private readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
		private NetworkConnection connection;
		private volatile bool disconnected;

		public bool isConnected { get { return connection != null && !disconnected; } }

		public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
		{
			handlers[msgType] = handler;
		}

		/// <summary>Connects in the background; the Connect or the Error handler tells the outcome.</summary>
		public void Connect(string serverIp, int serverPort)
		{
			new Thread(() =>
			{
				TcpClient tcp = new TcpClient();
				try
				{
					tcp.Connect(serverIp, serverPort);
				}
				catch (Exception e) when (e is SocketException || e is ArgumentException)
				{
					tcp.Close();
					NetworkConnection.Notify(handlers, MsgType.Error, new NetworkMessage { msgType = MsgType.Error });
					return;
				}
				NetworkConnection conn = new NetworkConnection(tcp, handlers, () => disconnected = true);
				Player.Post(() =>
				{
					if (disconnected) conn.Disconnect();
					else connection = conn;
				});
				NetworkConnection.Notify(handlers, MsgType.Connect, new NetworkMessage { msgType = MsgType.Connect, conn = conn });
			}) { IsBackground = true }.Start();
		}

		public bool Send(short msgType, MessageBase msg)
		{
			return isConnected && connection.Send(msgType, msg);
		}

		/// <summary>Closes the connection; no Disconnect notice follows.</summary>
		public void Disconnect()
		{
			disconnected = true;
			if (connection != null) connection.Disconnect();
		}
	}
}
