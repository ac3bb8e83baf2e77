// The start: builds what the main scene held and hands over to the engine stand-in's loop (see README).
using System;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
    /// <summary>
    /// 构建主场景：根对象上挂 GameManager、WindowsManager、UpdateAsset、DebugInfo、CanvasScaler
    /// update：更新根地址（如 http://127.0.0.1:6690/AssetBundles）；给出时关闭 useLocal，先检测版本、读取服务器配置，
    /// 强制更新的安装包也从该服务器下载
    /// </summary>
    public static GameObject Build(string update = null)
    {
        if (!PlayerLoop.GameAssemblies.Contains(typeof(GameManager).Assembly))
            PlayerLoop.GameAssemblies.Add(typeof(GameManager).Assembly);
        GameObject root = new GameObject("GameManager");
        root.AddComponent<CanvasScaler>();
        WindowsManager windows = root.AddComponent<WindowsManager>();
        windows.useLocal = update == null;
        windows.windowRoot = new GameObject("Windows");
        windows.windowRoot.transform.SetParent(root.transform);
        UpdateAsset asset = root.AddComponent<UpdateAsset>();
        if (update != null)
        {
            asset.SVpath1 = asset.SVpath2 = update;
            AndroidUpdateUI.updateAddress = new Uri(update).GetLeftPart(UriPartial.Authority); // 安装包在同一更新服务器的 /game/ 下
        }
        root.AddComponent<DebugInfo>().enabled = false;
        root.AddComponent<GameManager>();
        return root;
    }

    static int Main(string[] args)
    {
        GameManager manager = Build(args.Length > 1 ? args[1] : null).GetComponent<GameManager>();
        // 主场景检视面板上的 netType：启动参数（GetStartInfo 已读入 startInfo）{"net":"websocket"} 选 websocket
        if (manager.startInfo != null && manager.startInfo.GetString("net") == "websocket")
            manager.netType = GameManager.NetType.websocket;
        // 检视面板上的 containChat（是否启用聊天）：启动参数 {"chat":"on"} 打开车行、水浒里的世界聊天
        manager.containChat = manager.startInfo != null && manager.startInfo.GetString("chat") == "on";
        // 检视面板上的 isJHKongzhi（江湖转转的结果控制面板）：启动参数 {"jhkz":"on"} 打开
        manager.isJHKongzhi = manager.startInfo != null && manager.startInfo.GetString("jhkz") == "on";
        return Device.RunInteractive(Console.In, Console.Out);
    }
}
