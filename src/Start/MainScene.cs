// The start: builds what the main scene held and hands over to the engine stand-in's loop (see README).
using System;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
    /// <summary>
    /// 构建主场景：根对象上挂 GameManager、WindowsManager、UpdateAsset、DebugInfo、CanvasScaler
    /// </summary>
    public static GameObject Build()
    {
        if (!PlayerLoop.GameAssemblies.Contains(typeof(GameManager).Assembly))
            PlayerLoop.GameAssemblies.Add(typeof(GameManager).Assembly);
        GameObject root = new GameObject("GameManager");
        root.AddComponent<CanvasScaler>();
        WindowsManager windows = root.AddComponent<WindowsManager>();
        windows.useLocal = true;
        windows.windowRoot = new GameObject("Windows");
        windows.windowRoot.transform.SetParent(root.transform);
        root.AddComponent<UpdateAsset>();
        root.AddComponent<DebugInfo>().enabled = false;
        root.AddComponent<GameManager>();
        return root;
    }

    static int Main(string[] args)
    {
        Build();
        return Device.RunInteractive(Console.In, Console.Out);
    }
}
