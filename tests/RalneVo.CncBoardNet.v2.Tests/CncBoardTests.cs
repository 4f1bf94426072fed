/*
 * Checks the remoting link between the board server and the board client. The client listens on a
 * free loopback port, the server connects to it, and a call made on the server must run the
 * client's handler and return that handler's value.
 */
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using RalneVo.CncBoardNet.v2;
using Xunit;

public class CncBoardTests
{
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        // Port 0 lets the system choose a port, and the listener is stopped at once so the client
        // can take that port.
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    [Fact]
    public void ServerCallReachesClientHandlerAndReturns()
    {
        int port = FreePort();
        var client = new CncBoardClient(port);
        bool connected = false;
        string opened = null;
        client.InitConnection += () => connected = true;
        client.OpenExeList += name => { opened = name; return 7; };
        try
        {
            var server = new CncBoardServer();
            server.Settings("127.0.0.1", port);

            Assert.True(server.IsClientConnect);
            Assert.True(connected);
            Assert.Equal(7, server.OpenExeList("LIST1.xmlst"));
            Assert.Equal("LIST1.xmlst", opened);
        }
        finally
        {
            // Every registered channel is dropped, so later tests can register theirs again.
            foreach (IChannel ch in ChannelServices.RegisteredChannels)
                ChannelServices.UnregisterChannel(ch);
        }
    }
}
