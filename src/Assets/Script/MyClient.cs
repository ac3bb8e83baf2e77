/*
 * Keeps one client connection to a game server over either a raw TCP socket or a websocket, chosen
 * by GameManager.ins.netType, and handles reconnecting, heartbeats and outgoing messages. Incoming
 * TCP data is read on socket callback threads, parsed into JSONObject items and queued; Update
 * drains that queue on the main thread and hands each item to the OnMessageIn component. Update
 * also drives the state machine: while isConnect is false it retries through StartConnect on a
 * timer, and while connected it sends heartbeats and closes the link when too many go unanswered.
 * Login payloads are remembered so ReLog can replay them after a reconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;
using Newtonsoft.Json;
///*公用客戶端類*/
public class MyClient : MonoBehaviour
{
    /// <summary>
    /// Passed to JsonConvert.SerializeObject by the generic Send overload.
    /// </summary>
    private JsonNumberConverter jc = new JsonNumberConverter();
    private Socket clientSocket;
    public static string IP = "127.0.0.1";
    public static int Port = 6688;
    public static int webSocketPort = 6684;
    private BestWebsocket webClientSocket;
    public static MyClient ins;
    Message msg = new Message();
    /// <summary>
    /// Limit on reconnect attempts that StartConnect counts before it gives up and returns to the
    /// login screen.
    /// </summary>
    private int maxConnectCount = 5;
    private float delayConnect = 0.3f;
    public OnMessageIn msgIn;
    private int connectCount;
    /// <summary>
    /// Written by the receive callback thread and drained by Update on the main thread, so message
    /// handlers run only on the main thread.
    /// </summary>
    private System.Collections.Concurrent.ConcurrentQueue<JSONObject> datas = new System.Collections.Concurrent.ConcurrentQueue<JSONObject>(); //接收线程写入，Update读取
    /// <summary>
    /// Time.time after which Update may start the next reconnect attempt; pushing it forward delays
    /// retries, and a small absolute value makes the next Update retry at once.
    /// </summary>
    private float lastRecordTime; //上次记录时间
    private float nowTime;
    private float lastHeartTime; //上次发送时间
    public bool isConnect;
    private DateTime lastSystemTime;
    private float lastGetGpsTime; //上次位置请求时间
    /// <summary>
    /// Heartbeats sent, compared against nowHeartCount (replies counted) to detect a silent server.
    /// </summary>
    private int sendHeartCount;
    private int nowHeartCount = 1;
    private static JSONObject lastLogInfo = new JSONObject();

    /// <summary>
    /// 构建对象，初始化
    /// </summary>
    public static void Create()
    {
        if (ins == null)
        {
            // The new component's Awake assigns ins and starts connecting, so calling Create again
            // while one exists does nothing.
            ins = new GameObject("MyClient").AddComponent<MyClient>();
        }
    }
    /// <summary>
    /// 连接服务器
    /// </summary>
    public void Awake()
    {
        ins = this;
        msgIn = gameObject.AddComponent<OnMessageIn>();
        msg = new Message();
        // Holds off Update's reconnect loop for five seconds while this first connection attempt
        // runs.
        lastRecordTime = Time.time + 5;
        StartConnect(false);
    }
    /// <summary>
    /// 手动关闭之后会进入这里
    /// </summary>
    public void ZhudongClose()
    {
        CommonController.ShowMessage("正在注销账号。。。", 2);
        // Close() is not called here, so isConnect keeps its current value.
        clientSocket.Close();
        lastRecordTime = Time.time;
    }
    public void StartConnect(bool isRe)
    {
        Debug.Log("开始创建连接");
        // Only reconnects (isRe true) raise connectCount, so the first connect does not use up one
        // of the five attempts.
        if (connectCount < maxConnectCount)
        {
            if (isRe)
            {
                connectCount++;
                CommonController.ShowMessage("网络连接断开，正在重连" + connectCount + "/" + maxConnectCount, 5);
            }
            if (GameManager.ins.netType == GameManager.NetType.socket)
            {
                // The TCP Connect call blocks, so it runs on its own thread to keep the frame loop
                // moving.
                System.Threading.Thread thread = new System.Threading.Thread(Connect);
                thread.Start();
            }
            else
            {
                Connect();
            }
        }
        else
        {
            WindowsManager.ToLog();
            connectCount = 0;
            CommonController.ShowLog(false, false);
            CommonController.ShowMessage("重连失败，请检查手机网络", 9999);
            // Update has already set lastRecordTime to Time.time + 5 before calling here; adding
            // 9999 keeps Update from retrying again on its own.
            lastRecordTime += 9999;
        }
    }
    public void Connect()
    {
        try
        {
            if (GameManager.ins.netType == GameManager.NetType.socket)
            {
                print("socket " + IP + ":   " + Port);
                // Any earlier socket is closed and the message buffer cleared, so partial data
                // from the old link is not mixed with the new one.
                if (clientSocket != null) clientSocket.Close();
                msg.Clear();
                clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                clientSocket.Connect(IP, Port);
                StartReceive();
            }
            else if (GameManager.ins.netType == GameManager.NetType.websocket)
            {
                webClientSocket = new BestWebsocket(IP, webSocketPort + "", this);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("cant connect  " + e.Message);
            // Pushes the next retry by a further 0.2 seconds.
            lastRecordTime += 0.2f;
        }
    }
    public void OnDestroy()
    {
        try
        {
            if (clientSocket!=null)
                clientSocket.Close();
            else if (webClientSocket!=null)
            {
                webClientSocket.Close();
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("无法关闭跟服务器端的连接    " + e);
        }
        // Clearing ins lets Create build a new client later.
        ins = null;
    }
    #region 接收信息

    void StartReceive()
    {
        if (clientSocket == null || clientSocket.Connected == false)
        {
            Close();
            return;
        }
        // Reads into msg.data from msg.startIndex for at most msg.RemainSize bytes, so a partly
        // received packet stays in the buffer for the next read.
        clientSocket.BeginReceive(msg.data, msg.startIndex, msg.RemainSize, SocketFlags.None, ReceiveCallback,
            null);
    }

    void ReceiveCallback(IAsyncResult ar)
    {
        try
        {
            if (clientSocket == null || clientSocket.Connected == false)
            {
                return;
            }
            int count = clientSocket.EndReceive(ar);
            // A receive of zero bytes means the remote end shut the connection down.
            if (count == 0)
            {
                Close();
                return;
            }
            // The Message instance cuts the buffer into packets and calls OnMessageIn for each;
            // the next receive is posted only after that, so reads never overlap.
            msg.ReadMessage(count, OnMessageIn);
            StartReceive();
        }
        catch (System.Exception e)
        {
            Debug.LogError("客户端接收异常    " + e);
            Close();
        }
    }



    #endregion
    public void Close()
    {
        // Pending messages from the dropped link are thrown away and never reach the handlers.
        datas.Clear();
        Debug.LogError("close   " +clientSocket);
        if (clientSocket != null)
        {
            isConnect = false;
            clientSocket.Close();
            // An absolute value of 0.2 is nearly always below Time.time, so Update begins
            // reconnecting on the next frame.
            lastRecordTime = 0.2f;
        }
        else if (webClientSocket != null)
        {
            isConnect = false;
            webClientSocket.Close();
            lastRecordTime = 0.2f;
        }
    }


    /// <summary>
    /// 解析拿到的信息
    /// </summary>
    /// <param name="data">拿到的字符串</param>
    public void OnMessageIn(string data)
    {
        if (string.IsNullOrEmpty(data)) return;
        JSONObject temp = new JSONObject(data);
        //返回的消息为content，则标记为已连接
        try
        {
            // Runs on the receive thread; setting isConnect here stops Update's reconnect loop
            // before the queued message has been handled.
            if (temp.GetString("act") == MsgEnum.content.ToString())
            {
                isConnect = true;
            }
        }
        catch (Exception)
        { }
        datas.Enqueue(temp);
    }
    /// <summary>
    /// 检测连接情况
    /// </summary>
    void Update()
    {
        if (isConnect == false)
        {
            // Example: lastRecordTime = 10.0 and Time.time = 10.1 gives 0.1 > 0, so a retry begins
            // and lastRecordTime becomes 15.1.
            if (Time.time - lastRecordTime > 0)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    WindowsManager.ToLog();
                    //重连失败
                    connectCount = 0;
                    Debug.Log("没有联网！！！");
                    CommonController.ShowMessage("网络已断开，请检查手机网络", 2);
                    // Without a network the attempt count resets and Update checks again every
                    // delayConnect seconds instead of spending reconnect attempts.
                    lastRecordTime = Time.time + delayConnect;
                    return;
                }

                print("开始重连 time " + Time.time + "   last    " + lastRecordTime);
                CommonController.ShowMessage("连接已断开，正在重新连接..." + connectCount + "/" + maxConnectCount, 99);
                CommonController.ShowLog(true, false);
                lastRecordTime = Time.time + 5;
                //调用重新连接
                StartConnect(true);
            }
        }
        else
        {
            // Only refreshes the timestamp; nothing else is done inside this check.
            if (Time.time - lastGetGpsTime > 5)
            {
                lastGetGpsTime = Time.time;
            }
            //定时发送心跳请求
            if (Time.time - lastHeartTime > 3)
            {
                lastHeartTime = Time.time;
                // After OnConnect both counters are 0: unanswered ticks send heartbeats 1 to 4,
                // and at the fifth tick 4 > 0 + 3, so the link is closed if RoomInfo.type >= 0.
                if (sendHeartCount <= nowHeartCount + 3)
                {
                    SendHeart();
                }
                else if (RoomInfo.type >= 0)
                {
                    Close();
                    CommonController.ShowLog(true, false);
                    CommonController.ShowMessage("连接断开，正在进行重连", 99);
                }
            }
        }
        if (isConnect == true)
        {
            var time = DateTime.Now.Subtract(lastSystemTime);
            // A gap of four seconds or more between two connected frames, such as after the app
            // was paused, closes the link when RoomInfo.type is 5 or 6, which starts a reconnect.
            if (time.TotalSeconds >= 4)
            {
                switch (RoomInfo.type)
                {
                    case 5:
                        //断线，请重新登入
                        Close();
                        break;
                    case 6:
                        Close();
                        break;
                }
            }
            lastSystemTime = DateTime.Now;
        }



        //目前发送消息比较多,改为别的方式处理
        while (datas.TryDequeue(out JSONObject temp))
        {
            // Each message is caught on its own so one failing handler does not stop the rest of
            // the queue.
            try
            {
                msgIn.OnMessage(temp);
            }
            catch (System.Exception e)
            {
                Debug.LogError("出错 " + e);
            }
        }
    }

    private void SendHeart()
    {
        sendHeartCount++;
        JSONObject json = new JSONObject();
        // The server's reply is expected to echo this time so GetHeart can measure the round trip.
        json.AddField("now", Time.time);
        Send(MsgEnum.heart, json);
    }

    public void GetHeart(JSONObject data)
    {
        // Parsed with InvariantCulture, so the result does not depend on the device locale;
        // Time.time - s is the round-trip time in seconds.
        float s = float.Parse(data.GetString("now"), System.Globalization.CultureInfo.InvariantCulture);
        if (DebugInfo.ins != null)
            DebugInfo.ins.AddMsInfo(Time.time - s);
        // Example: nowHeartCount 0 and sendHeartCount 3 gives 3 > 2, so a high-latency notice is
        // shown.
        if (sendHeartCount > nowHeartCount + 2)
        {
            CommonController.ShowMessage("当前网络延时较高", 2);
        }
        nowHeartCount++;
        // Counting the reply as caught up on every earlier heartbeat resets the unanswered count
        // to zero.
        sendHeartCount = nowHeartCount;


    }
    public void OnConnect(JSONObject data)
    {
        lastSystemTime = DateTime.Now;
        // Starting both counters at zero and the clock at now keeps Update from closing the new
        // link at once.
        sendHeartCount = nowHeartCount = 0;
        connectCount = 0;
        CommonController.ShowLog(false, false);
        isConnect = true;
        // RoomInfo.type -1 is treated as a first connection; a value of zero or more replays the
        // last login through ReLog.
        if (RoomInfo.type == -1)
        {
            LogController.ShowView(false);
            LogController.UI.Start2();
            CommonController.ShowMessage("服务器连接成功", 2);
        }
        else if (RoomInfo.type >= 0)
        {
            CommonController.ShowMessage("网络重连接成功，正在还原数据", 2);
            ReLog();

        }
    }
    /// <summary>
    /// 发送网络消息
    /// </summary>
    /// <param name="act">枚舉類型</param>
    /// <param name="data">包含的消息</param>
    public void Send(MsgEnum act, JSONObject data = null)
    {
        Send((int)act, data);
    }
    /// <summary>
    /// 發送網絡消息
    /// </summary>
    public void Send<T>(MsgEnum act, T t) where T : class
    {
        try
        {
            JSONObject info = new JSONObject(JsonConvert.SerializeObject(t, jc));
            Send(act, info);
        }
        catch (Exception e)
        {
            Debug.LogError("转换json出错 MsgEnum " + act + "  t " + t + "  e   " + e);
        }
    }

    public void Send(int actEnum, JSONObject data)
    {
        if (data == null)
            data = new JSONObject();
        // The integer value of the enum is stored under "act"; any "act" already in data is not
        // checked for.
        data.AddField("act", actEnum);
        // Heartbeats are left out of the log because they go out every three seconds.
        if (actEnum != (int)MsgEnum.heart)
            if (GameManager.ins.isShowLog)
                Debug.Log("send " + (MsgEnum)actEnum + data);

        Send(data.ToString());
    }
    private void Send(string data)
    {
        // Messages sent while disconnected are dropped, not queued, so the caller has to send them
        // again.
        if (isConnect == false)
        {
            Debug.Log("未连通服务器");
            CommonController.ShowMessage("未连通服务器，请稍后再试。。。", 2);
            return;
        }
        // The TCP socket is preferred whenever it exists; the websocket is used only when
        // clientSocket is null.
        if (clientSocket != null)
        {
            byte[] byteArray = Message.PackData(data);
            try
            {
                // The constructor sends at once, blocking the calling thread, and logs send errors
                // itself instead of throwing them.
                new AsyncSend(clientSocket, byteArray);
            }
            catch (Exception)
            {
                CommonController.ShowMessage("未连接服务器", 2);
                throw;
            }
        }
        else
        if (webClientSocket != null)
        {
            webClientSocket.Send(data);
        }
        else
        {
            Debug.LogError("all null");
        }
    }
    /// <summary>
    /// 微信登入请求
    /// </summary>
    /// <param name="json"></param>
    public static void WXLog(JSONObject json)
    {
        Debug.Log("发送登陆消息   " + json);
        // Kept so ReLog can send the same login again after a reconnect.
        lastLogInfo = json;
        ins.Send(json.ToString());
        CommonController.ShowLog(true, false);
    }
    /// <summary>
    /// 账号登入请求
    /// </summary>
    /// <param name="json"></param>
    public static void AccountLog(JSONObject json)
    {
        Debug.Log("发送登陆消息   " + json);
        lastLogInfo = json;
        ins.Send(json.ToString());
        CommonController.ShowLog(true, false);
    }
    /// <summary>
    /// 尝试进行重新登入
    /// </summary>
    public static void ReLog()
    {
        if (lastLogInfo != null)
        {
            print(lastLogInfo);
            // lastLogType selects how to replay the login: 1 goes through WXLog and 2 through
            // AccountLog, and any other value sends nothing.
            int a = lastLogInfo.GetInt("lastLogType");
            if (a == 1)
                MyClient.WXLog(lastLogInfo);
            else if (a == 2)
                MyClient.AccountLog(lastLogInfo);
        }
        else
        {
            //断线重连如果退出了，关闭遮罩
            LogController.ShowView(false);
        }
    }
}
/// <summary>
/// Wraps one blocking Socket.Send of an already framed packet; the work is done in the constructor.
/// </summary>
public class AsyncSend
{
    Socket client;
    byte[] nowBytes;
    public AsyncSend(Socket client, byte[] nowBytes)
    {
        this.client = client;
        this.nowBytes = nowBytes;
        ThreadSend();
    }
    void ThreadSend()
    {
        try { this.client.Send(nowBytes); } catch (Exception e) { Debug.LogError("发送失败    " + e.Message); } //连接已关闭时发送失败
    }
}
