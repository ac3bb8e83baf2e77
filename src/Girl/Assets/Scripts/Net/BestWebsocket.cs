using System;
using UnityEngine;
using BestHTTP.WebSocket;

public class BestWebsocket
{
    private WebSocket webSocket;
    string url;
    private MyClient myClient;

    /// <summary> 连接websocket服务器 /// </summary>
    public BestWebsocket (string ip, string port, MyClient myClient) {
        // Exceptions from building the URI or opening the socket are only logged. The object is
        // still created, and webSocket stays null if the URI step failed.
        try
        {
            this.myClient = myClient;
            
            webSocket = new WebSocket (new Uri("ws://" + ip + ":" + port + "/WebClient"));
            webSocket.OnOpen += OnOpen;
            webSocket.OnMessage += OnMessageReceived;
            webSocket.OnError += OnError;
            webSocket.OnClosed += OnClosed;
            Debug.LogError("base web new " + ip + " : " + port);
            webSocket.Open ();
        }
        catch (Exception e)
        {
            Debug.LogError(" base e " + e);
        }

    }

    /// <summary> 
    /// websocket协议重新初始化回调函数(主要防止监听重复的问题)
    /// </summary>
    private void antiInit() {
        // Clears the delegates so this wrapper gets no further callbacks, then releases the
        // socket. After this, Send and Close have no socket to act on.
        webSocket.OnOpen = null;
        webSocket.OnMessage = null;
        webSocket.OnError = null;
        webSocket.OnClosed = null;
        webSocket = null;
    }

    public void Send (string msg) {
        webSocket.Send (msg);
    }

    /// <summary> websocket协议断开连接 </summary>
    public void Close () {
        webSocket.Close ();
    }

    /// <summary> 协议成功开启触发 </summary>
    void OnOpen (WebSocket ws) {
        Debug.Log("connected");
    }

    /// <summary> 接收数据触发 </summary>
    void OnMessageReceived (WebSocket ws, string message) {
        myClient.OnMessageIn(message);
    }

   
    /// <summary> 关闭协议触发 </summary>
    void OnClosed (WebSocket ws, UInt16 code, string message) {
        Debug.Log("close " + message);
        // Closes MyClient only while it still reports being connected, so the same shutdown is not
        // repeated.
        if (myClient.isConnect) myClient.Close(); //连接断开：交给MyClient重连
        this.antiInit ();
    }

    /// <summary> 发生错误触发 </summary>
    void OnError (WebSocket webSocket, string reason) {
        string errorReason = string.Empty;
        Debug.Log(string.Format("error reason",reason));
        if (myClient.isConnect) myClient.Close(); //连接断开：交给MyClient重连
        this.antiInit ();
        Debug.Log("error " + reason);
    }

    /// <summary> 协议销毁断开连接 </summary>
    void OnDestroy () {
        // Acts only when a socket still exists and is open, and detaches it after closing.
        if (webSocket != null && webSocket.IsOpen){
            webSocket.Close ();
            this.antiInit ();
        }
            
    }
}
