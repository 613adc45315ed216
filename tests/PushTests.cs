/*
 * Checks that the push registration ID is posted to the game server. A TCP listener on a free
 * loopback port stands in as the server: it reads one request until the form body holds the token
 * and answers with a fixed 200 reply. A second test keeps the unreachable default address and
 * shows that the error is logged while the menu still appears.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

public class PushTests : Play
{
	[Fact]
	public void TheRegistrationIdReachesTheGameServer()
	{
		// Port 0 lets the system choose a free port, which is then read from LocalEndpoint to
		// build the server URL.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Task<string> received = Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				StringBuilder request = new StringBuilder();
				byte[] buffer = new byte[4096];
				// The request can arrive in pieces, so reading goes on until the headers have
				// ended and the body is the token field: APA91 followed by 32 word characters.
				while (!Regex.IsMatch(request.ToString(), "\r\n\r\ntoken=APA91\\w{32}$"))
					request.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
				byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
				stream.Write(answer, 0, answer.Length);
				return request.ToString();
			}
		});
		try
		{
			string log = Start("wait 2");
			string id = Regex.Match(log, "Registered!!! (\\S+)").Groups[1].Value;
			Assert.StartsWith("APA91", id);
			// Waits up to 5 s for the listener to receive the request.
			Assert.True(received.Wait(5000));
			Assert.Contains("Content-Type: application/x-www-form-urlencoded", received.Result);
			Assert.StartsWith("POST /index/set-push-token ", received.Result);
			Assert.EndsWith("token=" + id, received.Result);
			Assert.Contains("GameServer SetPushToken: ok", log);
		}
		finally
		{
			// Stopping the listener in finally frees the port even when an assertion fails.
			listener.Stop();
		}
	}

	[Fact]
	public void AnUnreachableServerIsLoggedAndTheGameGoesOn()
	{
		string log = Start("wait 2\nlook");
		Assert.Contains("GameServer SetPushToken error:", log);
		Assert.Contains("[icon_classic]", log);
	}
}
