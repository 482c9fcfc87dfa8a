using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LuaInterface;
using Servers;
using UnityEngine;
using Xunit;

/// The chat HTTP jobs against the chat endpoint stand-in (stubs/Servers/ChatHttpServer) on 127.0.0.1, called as
/// the game calls them: Lua posts through ChatHttpAPI's wrap and gets the answer in its callback; Lua downloads
/// through HttpRequest's wrap. Frames are run as the player runs them; the coroutines poll the requests.
public class ChatHttpTests : Scene, IDisposable
{
    // The Lua side: a form-encoder (ChatHttpAPI sends the body as given) and a sender whose callback keeps the answer.
    const string Lua = @"
ChatHttp = {}
local function encode(s) return (string.gsub(s, '[^%w%-_%.~]', function(c) return string.format('%%%02X', string.byte(c)) end)) end
function ChatHttp.Send(url, uid, msg)
  Zero.ZeroEngine.Base.ChatHttpAPI.RequestHttp(url, 'uid=' .. encode(uid) .. '&msg=' .. encode(msg), function(text) ChatHttp.answer = text end)
end
";

    readonly LuaScriptMgr mgr;
    readonly List<string> failures = new List<string>();
    ChatHttpServer server;

    public ChatHttpTests()
    {
        mgr = new LuaScriptMgr();
        Zero_ZeroEngine_Base_ChatHttpAPIWrap.Register(mgr.lua.L);
        Zero_Socket_HttpRequestWrap.Register(mgr.lua.L);
        WWWWrap.Register(mgr.lua.L);
        mgr.DoString(Lua);
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        if (server != null) server.Dispose();
        LuaScriptMgr.TotalDestroy();
    }

    // ChatHttpAPI reports each failed attempt with SimpleLogger.Error ("第N次下载: 下载文件失败...").
    void OnLog(string text, string stack, LogType type)
    {
        if (type != LogType.Error || !text.Contains("下载文件失败")) return;
        failures.Add(text);
    }

    /// Runs frames, paced by the clock, until done or ms of real time have passed.
    static bool RunUntil(Func<bool> done, int ms = 5000)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.ElapsedMilliseconds > ms) return false;
            Run(1);
            Thread.Sleep(1);
        }
        return true;
    }

    object LuaValue(string expr) { return mgr.DoString("return " + expr)[0]; }

    static int ClosedPort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    const string Answer = "{\"code\":0,\"method\":\"POST\",\"path\":\"/chat/send\",\"data\":{\"uid\":\"player-7\",\"msg\":\"你好, arena & co\"}}";

    [Fact]
    public void ChatHttpApiPostsTheFormAndLuaGetsTheAnswer()
    {
        server = new ChatHttpServer();
        mgr.DoString("ChatHttp.Send('" + server.Url + "chat/send', 'player-7', '你好, arena & co')");
        Assert.True(RunUntil(() => LuaValue("ChatHttp.answer") != null));

        Assert.Equal(Answer, LuaValue("ChatHttp.answer"));
        var request = server.Received.Single();
        Assert.Equal("POST", request.Method);
        Assert.Equal("application/x-www-form-urlencoded;charset=utf-8", request.ContentType);
        Assert.Equal(new[] { "uid=player-7", "msg=你好, arena & co" }, request.Form.Select(f => f.Key + "=" + f.Value));
        Assert.Empty(failures);
    }

    [Fact]
    public void APostThatStaysRefusedIsTriedThreeTimesThenReportedFailed()
    {
        int port = ClosedPort();
        mgr.DoString("ChatHttp.Send('http://127.0.0.1:" + port + "/chat/send', 'player-7', 'hello')");
        Assert.True(RunUntil(() => failures.Count == 3));
        Run(30);

        Assert.Equal(new[] { "第1次下载", "第2次下载", "第3次下载" }, failures.Select(f => f.Substring(0, 5)));
        Assert.All(failures, f => Assert.Contains("127.0.0.1:" + port + "/chat/send", f));
        Assert.Null(LuaValue("ChatHttp.answer"));
    }

    [Fact]
    public void HttpRequestDownloadsFromTheEndpointForLua()
    {
        server = new ChatHttpServer();
        mgr.DoString("Zero.Socket.HttpRequest.Instance:RequestByUrl('" + server.Url + "chat/history?uid=player-7&page=2', " +
                     "function(www) Downloaded = www.text WwwError = www.error end, function(url, err) DownloadFailed = err end)");
        Assert.True(RunUntil(() => LuaValue("Downloaded") != null));

        Assert.Equal("{\"code\":0,\"method\":\"GET\",\"path\":\"/chat/history\",\"data\":{\"uid\":\"player-7\",\"page\":\"2\"}}", LuaValue("Downloaded"));
        Assert.Null(LuaValue("WwwError"));
        Assert.Null(LuaValue("DownloadFailed"));
        Assert.Equal("GET", server.Received.Single().Method);
    }
}
