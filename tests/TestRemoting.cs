using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One loopback tcp channel for every test in the run, on a free port, with the Full type filter
/// that events carrying delegates need: tests publish their server objects on it and reach them
/// through it, as the console does over the network.
/// </summary>
public static class TestRemoting
{
	static int prvPort = -1;

	public static int Port
	{
		get
		{
			lock (typeof(TestRemoting))
			{
				if (prvPort < 0)
				{
					IDictionary props = new Hashtable();
					props["name"] = "tests";
					props["port"] = 0;
					props["bindTo"] = "127.0.0.1";
					BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
					server.TypeFilterLevel = TypeFilterLevel.Full;
					TcpChannel channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server);
					ChannelServices.RegisterChannel(channel, false);
					prvPort = new Uri(channel.GetUrlsForUri("x")[0]).Port;
				}
				return prvPort;
			}
		}
	}

	/// <summary>The URI a connection is given: tcp://localhost:port.</summary>
	public static string Uri { get { return "tcp://localhost:" + Port; } }

	/// <summary>Publishes obj at objectUri on the test channel; returns what unpublishes it.</summary>
	public static IDisposable Publish(MarshalByRefObject obj, string objectUri)
	{
		int port = Port;
		RemotingServices.Marshal(obj, objectUri);
		return new Unpublisher(obj);
	}

	class Unpublisher : IDisposable
	{
		MarshalByRefObject prvObject;
		public Unpublisher(MarshalByRefObject obj) { prvObject = obj; }
		public void Dispose() { RemotingServices.Disconnect(prvObject); }
	}
}
