// Stand-in for the game's coupon server (coupon/collect.php), a small HTTP server on 127.0.0.1.
// A POST with the form field Code answers "response=1" for a code it has issued and not yet taken (it is then
// taken), "response=2" for any other code, "response=3" when there is no Code. It issues no code of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class CouponServer
{
	private readonly HttpListener listener = new HttpListener();
	private readonly HashSet<string> issued = new HashSet<string>();

	public CouponServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Issue(string code)
	{
		lock (issued) issued.Add(code);
	}

	public void Stop() { listener.Stop(); }

	private void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (HttpListenerException) { return; }
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string code = null;
			foreach (string field in body.Split('&'))
				if (field.StartsWith("Code=")) code = WebUtility.UrlDecode(field.Substring(5));
			string answer;
			if (context.Request.HttpMethod != "POST" || string.IsNullOrEmpty(code)) answer = "response=3";
			else lock (issued) answer = issued.Remove(code) ? "response=1" : "response=2";
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	public static void Main(string[] args)
	{
		new CouponServer(int.Parse(args[0]));
		Console.WriteLine("coupon server on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}
}
