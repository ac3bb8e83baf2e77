/*
 * Checks for and installs asset bundle updates, then loads prefabs from the installed bundles.
 * Starts is the entry coroutine: it reads a key/value config from the current server root, which
 * fills connection settings and can halt on a newer app version. Unless a flag on
 * WindowsManager.ins is set, it then fetches the server manifest bundle and compares bundle hashes
 * against the local manifest in the persistent data folder. Changed or new bundles are queued for
 * download and bundles the server no longer lists are queued for deletion. Starts must finish
 * before Create, since savePath, dic and the installed files come from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UpdateAsset : MonoBehaviour
{
    /// <summary>
    /// Key/value pairs parsed by ReadConfiger; a key seen again overwrites the earlier value.
    /// </summary>
    Dictionary<string, string> configerDic = new Dictionary<string, string>();

    /// <summary>
    /// 根路径1
    /// </summary>
    public string SVpath1 = "https://update.example:6690/AssetBundles";
    /// <summary>
    /// 根路径2
    /// </summary>
    public string SVpath2 = "https://update.example:6690/AssetBundles";


    [Header("SV为当前路径")]
    string SV = "";
    string savePath;
    /// <summary>
    /// Used both as the platform subfolder on the server and as the file name of the manifest
    /// bundle saved locally.
    /// </summary>
    string addPath;


    /// <summary>
    /// Last requested URL, kept for logging.
    /// </summary>
    string SVPath="";
    private void Awake()
    {
        ins = this;
    }

    public void ChangePeizhi(string item)
    {
        string name = item.Split('.')[0];

    }

    /// <summary>
    /// Appends the platform folder to both roots on every run, so it is meant to be started once
    /// per instance.
    /// </summary>
    public IEnumerator Starts()
    {
        savePath = Application.persistentDataPath;
        addPath = "Android";
        SVpath1 = SVpath1 + "/" + addPath;
        SVpath2 = SVpath2 + "/" + addPath;
        SVPath = SV = SVpath2;
        Debug.Log(savePath);




        //读取配置
        Debug.Log("savepath" + savePath);

        // The config is read first because ReadConfiger can throw on a newer server version before
        // any bundle is touched.
        yield return StartCoroutine(LoadConfigerText());
        if (!WindowsManager.ins.useLocal)//本地测试，无需更新资源
        {
            // Fills dic with every server bundle and its dependencies and keeps serverMani and the
            // raw manifest bytes for the comparison below.
            yield return StartCoroutine(LoadFest());

            //比较资源
            if (File.Exists(savePath + "/" + addPath))
            {
                // The local manifest is the copy Download wrote at the end of the previous
                // successful run.
                AssetBundleManifest mani = AssetBundle.LoadFromFile(savePath + "/" + addPath).LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                List<string> dangqianlist = new List<string>();
                foreach (var item in mani.GetAllAssetBundles())
                {
                    dangqianlist.Add(item);
                }
                List<string> lista = new List<string>();

                Debug.Log("diccount   " + dic.Count + "  bendicount " + dangqianlist.Count);
                foreach (var item in dic.Keys)
                {
                    if (!dangqianlist.Contains(item))
                    {
                        loadlist.Add(item);
                    }
                    else if (mani.GetAssetBundleHash(item) != serverMani.GetAssetBundleHash(item) && InSavePath(item))
                    {
                        File.Delete(savePath + "/" + item);
                        loadlist.Add(item);
                    }
                    lista.Add(item);
                }

                Debug.Log("当前需要更新的数量： " + loadlist.Count);
                // Anything in the local manifest but not on the server goes to deletelist and is
                // removed after the downloads.
                foreach (var item in dangqianlist)
                {
                    if (!lista.Contains(item))
                    {
                        deletelist.Add(item);
                    }
                }


            }
            else
            {

                CommonController.ShowMessage("首次进入，正在下载资源，请耐心等待。。", 60f);
            

                Debug.Log("没有，开始下载");
                foreach (var item in dic.Keys)
                {
                    loadlist.Add(item);
                    
                }
            }
            if (loadlist.Count != 0)
            {
                // Written last, so if a download throws, the old local manifest stays and the next
                // run compares again and requeues what is still missing.
                loadlist.Add(addPath);//下载完了以后更新该文件
            }
            Debug.Log("更新数量：  " + loadlist.Count);
            yield return StartCoroutine(Download());
            Debug.Log("初始话检测完成");
        }
    }


    /// <summary>
    /// 读取基本信息
    /// </summary>
    IEnumerator LoadFest()
    {

        // The timestamp query string makes each request URL different, so a cached copy of the
        // manifest is not returned.
        SVPath =  SV + "/" + addPath+"?"+DateTime.Now.ToString();
        Debug.Log(SVPath);
        AssetBundle.UnloadAllAssetBundles(true);
        WWW www = new WWW(SVPath);
        //下载超时处理
        int index = 0;

        // Each wait is one fixed update; at Unity's default 0.02 s fixed step, 250 ticks is about
        // 5 s. At 250 the other root is tried, and the counter keeps running, so at 500 the
        // coroutine throws.
        while (!www.isDone)
        {
            yield return new WaitForFixedUpdate();
            index++;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
                break;
            }
            if (index == 250)
            {
                if (SV == SVpath1)
                {
                    SV = SVpath2;
                }
                else
                {
                    SV = SVpath1;
                }
                SVPath = SV + "/" + addPath+"?"+DateTime.Now.ToString();

                Debug.Log("超时一次 " + SVPath);
                www = new WWW(SVPath);
                CommonController.ShowMessage("连接服务器失败，正在重试",10f);
            }
            else if (index == 500)
            {
                CommonController.ShowMessage("连接超时，请稍后重试", 10f);
                Debug.Log("超时er次");
                throw new InvalidOperationException();
            }
        }
        // A request that ended with an error gets one retry on the other root; if that fails too,
        // the coroutine throws.
        if (!string.IsNullOrEmpty(www.error))
        {
            
            CommonController.ShowMessage("连接超时，正在切换", 1000f);
            if (SV == SVpath1)
            {
                SV = SVpath2;
            }
            else
            {
                SV = SVpath1;
            }
            SVPath = SV + "/" + addPath+"?"+DateTime.Now.ToString();

            Debug.Log("error " + SVPath);
            www = new WWW(SVPath);

            CommonController.ShowMessage("连接服务器失败，正在重试",10f);
                yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("地址2失败");
                CommonController.ShowMessage("连接服务器失败，请退出游戏重试", 10f);
                throw new InvalidOperationException();
            }
        }

        AssetBundle ab = www.assetBundle;
        bytes = www.bytes;
        AssetBundleManifest mani = ab.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        serverMani = mani;

        // GetAllDependencies returns direct and indirect dependencies, so Create can load each
        // bundle's full chain from this list.
        foreach (var item in mani.GetAllAssetBundles())
        {
            dic[item] = new List<string>();
            ChangePeizhi(item);
            foreach (var depen in mani.GetAllDependencies(item))
            {
                dic[item].Add(depen);
            }
        }
    }

    /// <summary>
    /// 读取配置
    /// </summary>
    IEnumerator LoadConfiger()
    {
        CommonController.ShowMessage("正在读取服务器配置", 3f);

        // Fetches a bundle holding a TextAsset named configer and passes its text to ReadConfiger;
        // on two failed requests nothing is read.
        string configerPath = SV + "/configer.v?" + DateTime.Now.ToString();

        Debug.Log("configerPath " + configerPath);

        WWW configer = new WWW(configerPath);

        bool read = true;
        yield return configer;
        if (!string.IsNullOrEmpty(configer.error))
        {
            Debug.LogError(configer.error);
            Debug.Log("错误一次 " + configerPath);
            configer = new WWW(configerPath);
            CommonController.ShowMessage("连接服务器失败，正在重试", 2f);

            yield return configer;
            if (!string.IsNullOrEmpty(configer.error))
            {
                read = false;
                CommonController.ShowMessage("二次连接服务器失败", 2f);
            }
        }
        if (read)
        {
            if (!string.IsNullOrEmpty(configer.error))
            {
                if (SV == SVpath1)
                {
                    SV = SVpath2;
                }
                else
                {
                    SV = SVpath1;
                }
                configerPath = SV + "/" + addPath + "?" + DateTime.Now.ToString();

                Debug.Log("error    " + configerPath);
                configer = new WWW(configerPath);

                CommonController.ShowMessage("服务器正在更新，请稍后重试", 1000f);

                yield return configer;
                if (!string.IsNullOrEmpty(configer.error))
                {
                    read = false;
                }
            }
            if (read)
            {
                TextAsset ta = configer.assetBundle.LoadAsset<TextAsset>("configer");
                if (ta != null)
                {
                    ReadConfiger(ta.text);
                    AssetBundle.UnloadAllAssetBundles(true);
                    CommonController.ShowMessage("读取服务器配置成功", 2f);
                }
                else
                {
                    Debug.LogError("text   null   " + ta);
                }
            }
        }

        WindowsManager.ins.useLocal = true;
    }
    IEnumerator LoadConfigerText()
    {
        WindowsManager.ins.useLocal = true;
        // This local name shadows the field, so the field keeps its value of Android.
        string addPath = "configer.txt";

        SVPath = SV + "/" + addPath +"?"+DateTime.Now.ToString();

        Debug.Log(SVPath);

        

        AssetBundle.UnloadAllAssetBundles(true);
        WWW www = new WWW(SVPath);
        //下载超时处理
        int index = 0;

        while (!www.isDone)
        {
            yield return new WaitForFixedUpdate();
            index++;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error);
                break;
            }
            // Same timeout and root-switch scheme as LoadFest, but a failure on the second root
            // ends the coroutine quietly without reading any config.
            if (index == 250)
            {
                if (SV == SVpath1)
                {
                    SV = SVpath2;
                }
                else
                {
                    SV = SVpath1;
                }
                SVPath = SV + "/" + addPath+"?" + DateTime.Now.ToString();

                Debug.Log("超时一次 " + SVPath);
                www = new WWW(SVPath);
                CommonController.ShowMessage("连接服务器失败，正在重试", 10f);
            }
            else if (index == 500)
            {
                CommonController.ShowMessage("连接超时，请稍后重试", 10f);
                Debug.Log("超时er次");
                throw new InvalidOperationException();
            }
        }
        if (!string.IsNullOrEmpty(www.error))
        {

            CommonController.ShowMessage("连接超时，正在切换", 1000f);
            if (SV == SVpath1)
            {
                SV = SVpath2;
            }
            else
            {
                SV = SVpath1;
            }
            SVPath = SV + "/" + addPath + "?" + DateTime.Now.ToString();

            Debug.Log("error " + SVPath);
            www = new WWW(SVPath);

            CommonController.ShowMessage("连接服务器失败，正在重试", 10f);
                yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("地址2失败");
                yield break;
            }
        }

        CommonController.ShowMessage("读取配置成功", 3f);
        print("读取配置成功");
        ReadConfiger(www.text);
    }

    public void ReadConfiger(string str)
    {

        StringReader sr = new StringReader(str);
        string line;
        while ((line = sr.ReadLine()) != null)
        {
            if (line.StartsWith("//"))
                continue;
            if (string.IsNullOrEmpty(line))
                continue;
            line = line.Replace(" ","");
            line = line.Replace("\t", "");
            string[] s = line.Split(new[] { ':' }, 2);
            if (s.Length < 2)
                continue;
            configerDic[s[0]] = s[1];
        }

        // These keys and version and Content are read with the indexer, which throws
        // KeyNotFoundException if the config lacks one.
        MyClient.IP = configerDic["IP"];
        GameManager.ins.Post = int.Parse(configerDic["Post"]);
        GameManager.ins.date = configerDic["date"];
        GameManager.ins.VersionUpInfo = configerDic["VersionUpInfo"];
        GameManager.ins.Address = configerDic["Address"];
        if (!configerDic.ContainsKey("version"))
        {
            Debug.LogError("not contain");
        }

        Debug.Log("连接 IP    " + MyClient.IP + "  post    " + GameManager.ins.Post + " loadAddress "+GameManager.ins.Address+"   date    "+GameManager.ins.date);

        Debug.Log(" 系统  " + Application.version + " 服务器   " +configerDic["version"]);
        string s1 = configerDic["Content"];

        // Versions are compared as invariant-culture floats: server 1.2 against app 1.1 gives 1.2
        // > 1.1, so Content is passed to SetUrl and the method throws.
        if (float.Parse(configerDic["version"], System.Globalization.CultureInfo.InvariantCulture) > float.Parse(Application.version, System.Globalization.CultureInfo.InvariantCulture))
        {
             
            GameManager.ins.SetUrl(s1);
            Debug.LogError("错误暂停");
            throw new InvalidOperationException();
        }
    }

    List<string> loadlist = new List<string>();
    List<string> deletelist = new List<string>();

    /// <summary>
    /// 下载主方法
    /// </summary>
    IEnumerator Download()
    {

        //下载更新
        for (int i = 0; i < loadlist.Count; i++)
        {
            // The manifest entry is written from the bytes kept by LoadFest rather than downloaded
            // again. All bundles are unloaded first, so no bundle loaded from that file stays open
            // while it is overwritten.
            if (loadlist[i] == addPath)
            {
                AssetBundle.UnloadAllAssetBundles(true);
                Debug.Log("关闭所有assetbund");
                File.WriteAllBytes(savePath + "/" + loadlist[i], bytes);

            }
            else if (!InSavePath(loadlist[i]))
            {
                Debug.LogError("无效的资源名  " + loadlist[i]);
            }
            else if (!File.Exists(savePath + "/" + loadlist[i]))
            {
                WWW www = new WWW(SV + "/" + loadlist[i]);
                Debug.Log("地址 " + SV + "/" + loadlist[i]);
                while (!www.isDone)
                {
                    yield return null;
                }

                yield return www;

                // Any download error throws and ends the loop, leaving later entries and all
                // deletions undone.
                if (www.error != null)
                {
                    Debug.LogError("下载出错  "+www.error);
                    throw new InvalidOperationException();
                }
                else
                {
                    File.WriteAllBytes(savePath + "/" + loadlist[i], www.bytes);
                }
            }

        }
        //删除多余文件
        foreach (var item in deletelist)
        {
            if (!InSavePath(item))
            {
                Debug.LogError("无效的资源名  " + item);
                continue;
            }
            File.Delete(savePath + "/" + item);

            Debug.Log("删除多余文件  " + item);
        }
    }


    /// <summary>
    /// 字典
    /// </summary>
    public  Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

    /// <summary>
    /// 字典
    /// </summary>
    private Dictionary<string, GameObject> dicObj = new Dictionary<string, GameObject>();

    /// <summary>
    /// 字典
    /// </summary>
    private Dictionary<string, AssetBundle> dicAb = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// 创建资源
    /// </summary>
    public GameObject Create(string abname, string tarname)
    {

        try
        {
            // Because the cache is keyed by bundle name only, a second call with another tarname
            // returns the object from the first call. A name that was created once is never loaded
            // again here, even after CloseAB.
            if (!dic.ContainsKey(abname))
            {
                Debug.LogError("不存在 ab  " + abname);
                return null;
            }
            if (dicObj.ContainsKey(abname))
            {
                return dicObj[abname];
            }
            foreach (var item in dic[abname])
            {
                // Dependencies are loaded once and kept in haveload, so bundles shared by several
                // callers are not opened twice.
                if (!haveload.ContainsKey(item))
                {
                    haveload.Add(item, AssetBundle.LoadFromFile(savePath + "/" + item));
                }
            }

            AssetBundle ab = AssetBundle.LoadFromFile(savePath + "/" + abname);

            dicAb.Add(abname, ab);

            GameObject go = ab.LoadAsset<GameObject>(tarname);
            dicObj[abname] = go;
            return go;
        }
        catch (Exception e)
        {
            Debug.LogError("创建ab资源出错 " + e.Message);
            return null;
        }

    }
    /// <summary>
    /// 关闭资源
    /// </summary>
    public void CloseAB(string strAbName)
    {
        if (dicAb.ContainsKey(strAbName))
        {
            // Unload(false) frees the bundle but keeps assets already loaded from it, such as the
            // cached prefab, alive.
            dicAb[strAbName].Unload(false);
            dicAb.Remove(strAbName);
        }
    }


    public void ClearAll()
    {
        // Only drops the references; the bundles are not unloaded here, and dicObj is left
        // unchanged.
        dicAb.Clear();
        haveload.Clear();
    }



    private bool InSavePath(string name)
    {
        // The trailing separator stops a sibling such as files2 from matching root files. A name
        // like ../x resolves outside the root and returns false.
        string root = Path.GetFullPath(savePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(savePath, name));
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// 获取下载长度
    /// </summary>
    public long GetDownLength(string url)
    {
        long fileSize;

        try
        {
            // Synchronous request whose body is not read; ContentLength is taken from the headers
            // and is -1 when the server does not send it. Any exception returns 0.
            System.Net.WebResponse response = System.Net.WebRequest.Create(url).GetResponse();

            response.Close();

            Debug.Log("wrp.leng " + response.ContentLength);
            fileSize = response.ContentLength;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            fileSize = 0;
        }
        return fileSize;
    }

    byte[] bytes;
    AssetBundleManifest serverMani;
   
     public static UpdateAsset ins;
    public int GetRan()
    {
        // The upper bound of the int overload is exclusive, so results run from 10000 to 99998.
        return UnityEngine.Random.Range(10000, 99999);
    }
    /// <summary>
    /// 已经加载包含依赖项的内容
    /// </summary>
    public Dictionary<string,AssetBundle> haveload = new Dictionary<string, AssetBundle>();
}
