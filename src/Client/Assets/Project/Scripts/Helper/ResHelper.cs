/*
 * Manages game resource packs and files on disk. It loads AssetBundles into a name-keyed cache and
 * pulls textures, audio and text out of them, saves and reads PNG images under the resource path,
 * and ages out per-chapter download records. It also downloads one pack at a time, either over
 * HTTP through a coroutine or over FTP on a background thread with resume from a .tmp file. The
 * V_IsDownFile flag is shared by the start call, the coroutine or worker thread, StopDownLoad and
 * Update's stall check, and most of them test it first so that a download already ended elsewhere
 * is not reported again. Pack downloads report failure through DownFinsh_CallBack("0") and success
 * through the DownLoadComplete event, while pack loads answer a caller GameObject via SendMessage
 * with "1" or "-1".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System;

public class ResHelper : ViewBase
{
    /// <summary>
    /// Timeout in DateTime ticks (10,000,000 per second), so 30 seconds without FTP data makes
    /// Update end the download.
    /// </summary>
    private float m_TimeOutWait = 30f * 10000000f;
    /// <summary>
    /// Ticks of the last FTP progress; set when the download starts and refreshed by the worker
    /// thread after every chunk written.
    /// </summary>
    private long m_startTime;

    /// <summary>
    /// Loaded bundles keyed by pack name; loading with isTestExits false clears it before adding,
    /// so it holds at most one pack.
    /// </summary>
    Dictionary<string, AssetBundle> m_ResPack = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Pack names that ship in streaming assets, filled by InitHasMissionResInfo; null until Start
    /// runs.
    /// </summary>
    List<string> m_HasMissionResName;

    #region 下载图标

    public int IconDownLoadNum = 0;
    public int IconDownLoadMax = 10;

    #endregion



    #region 下载资源包
    private string m_DownFilePath = string.Empty;
    /// <summary>
    /// Seconds accumulated by Update since the last HTTP stall check.
    /// </summary>
    private float m_timeDownLoadResGo = 0;
    /// <summary>
    /// HTTP stall window: once per 60 seconds Update compares WWW progress with readCountAll.
    /// </summary>
    private float m_timeDownLoadRes = 60 * 1f;
    /// <summary>
    /// WWW progress (0 to 1) recorded at the previous stall check.
    /// </summary>
    private float readCountAll = 0f;//这次读取的内容总量     


    #endregion

    #region FTP下载

    public bool m_IfFtp = false;//标记是否使用ftp下载
    /// <summary>
    /// Partial FTP target, the final path plus ".tmp"; its length is the resume offset.
    /// </summary>
    string m_DownFileTmpPath = string.Empty;

    string m_DownUrl = string.Empty;
    string m_FtpUserName = "FTP_USER";
    string m_FtpPassWord = "FTP_PASSWORD";

    /// <summary>
    /// Open stream on the .tmp file, shared by the start call, the worker thread, Update and
    /// StopDownLoad.
    /// </summary>
    FileStream m_DownLoadFileStream;
    FtpWebRequest m_FtpDownRequest;
    FtpWebResponse response;
    Stream ftpStream;
    
    /// <summary>
    /// Pack-download callback, only ever invoked with "0" on error, timeout or stop; success raises
    /// DownLoadComplete instead.
    /// </summary>
    public NetManager.RequestCallbackStringTable DownFinsh_CallBack;
    /// <summary>
    /// True while a pack download runs; blocks a second start and is cleared by whichever path ends
    /// the download.
    /// </summary>
    public bool V_IsDownFile = false;
    /// <summary>
    /// Recorded through m_LvDB.F_Insert when StopDownLoad interrupts the download.
    /// </summary>
    public string V_DownLoadName = string.Empty;

    /// <summary>
    /// Bytes written so far, including the part already in the .tmp file when an FTP download
    /// resumes.
    /// </summary>
    public long V_FinshFileSize = 0;
    /// <summary>
    /// Replaced by the FTP SIZE reply before the transfer begins.
    /// </summary>
    public long V_DownFileSize = 10000000; //默认是10M
    public bool m_IfDownLoadNExtLevel = false;
    System.Threading.Thread m_tmpThread;
    /// <summary>
    /// Active HTTP request; Update reads its progress and the stop paths dispose it and set it to
    /// null.
    /// </summary>
    public WWW downRes;
    #endregion








    void Start()
    {
        safeUseDB();
        // The streaming-asset pack list is built once here, so F_IsHasMissionRes returns false for
        // every name before Start has run.
        InitHasMissionResInfo();
    }





    void Update()
    {



        if (V_IsDownFile)
        {
            #region ftp下载

            if (m_IfFtp)
            {
                // Because the worker refreshes m_startTime per chunk, this fires after 30 seconds
                // with no data, not after 30 seconds in total.
                if (DateTime.Now.Ticks - m_startTime > m_TimeOutWait)//下载超时
                {
                    // Cleared before the abort so the worker thread's catch block, which tests
                    // this flag, does not report the failure a second time.
                    V_IsDownFile = false;
                    Debuger.Log("下载过程1");
                    //关闭线程
                    m_tmpThread.Abort();
                    Debuger.Log("下载过程2");
                    //关闭流  释放资源
                    m_DownLoadFileStream.Close();
                    Debuger.Log("下载过程3");
                    if (ftpStream != null)
                    {
                        Debuger.Log("下载过程4");
                    }
                    if (response != null)
                    {
                        Debuger.Log("下载过程5");
                    }
                    if (DownFinsh_CallBack != null)
                    {
                        DownFinsh_CallBack("0");
                    }
                }
            }
            #endregion
            #region HTTP下载
            else
            {
                // Frame time accumulates so the stall check runs once per m_timeDownLoadRes
                // window.
                m_timeDownLoadResGo += Time.deltaTime;
                if (m_timeDownLoadResGo > m_timeDownLoadRes)
                {
                    m_timeDownLoadResGo = 0;
                    // Example: progress 0.35 at one check and still 0.35 sixty seconds later gains
                    // less than 0.0001, so the request is disposed and the callback gets "0"; a
                    // rise to 0.5 just records 0.5 for the next window.
                    if ((downRes.progress - readCountAll) < 0.0001f)
                    {
                        readCountAll = 0;
                        V_IsDownFile = false;
                        // Stopping by name works because F_StartDownLoadResPack started the
                        // coroutine by name.
                        StopCoroutine("DownResToLocal");
                        downRes.Dispose();
                        downRes = null;
                        Debuger.Log("下载过程Abort");
                        if (DownFinsh_CallBack != null)
                        {
                            DownFinsh_CallBack("0");
                        }
                    }
                    else
                    {
                        readCountAll = downRes.progress;
                    }
                }
            }
            #endregion
        }




    }





    #region 加载资源包
    /// <summary>
    /// A pack already in the cache reports "1" at once without reloading; otherwise the coroutine
    /// reports later through SendMessage(BackFun, ...) on callBackObj.
    /// </summary>
    public void F_LoadResPack(string name, string path, GameObject callBackObj = null, string BackFun = "LoadFinsh", bool isTestExits = true)
    {
        if (m_ResPack.ContainsKey(name))
        {
            if (callBackObj != null)
                callBackObj.SendMessage(BackFun, "1");
            return;
        }
        StartCoroutine(GetTextureInResPack(name, path, callBackObj, BackFun, isTestExits));
    }
    /// <summary>
    /// With isTestExits true it only checks the pack: an existing local file counts as success,
    /// otherwise the bundle is loaded and fully unloaded again; with false the loaded bundle
    /// replaces the cache contents.
    /// </summary>
    private IEnumerator GetTextureInResPack(string packName, string path, GameObject callBackObj, string BackFun, bool isTestExits)
    {
        var AllPath = Path.Combine(Application.persistentDataPath, path);
        string AllPathFile = string.Empty;
        if (F_IsHasMissionRes(packName))
        {
            AllPath = Path.Combine(Application.streamingAssetsPath, path);
            AllPathFile = AllPath;
        }
        else
        {
            AllPathFile = "file://" + AllPath;
            // The existence shortcut only applies to downloaded packs; streaming-asset packs are
            // always loaded to be checked.
            if (isTestExits && File.Exists(AllPath))
            {
                if (callBackObj != null)
                    callBackObj.SendMessage(BackFun, "1");
                yield break;
            }
        }

        Debuger.Log("加载资源包路径为：" + AllPathFile);
        WWW bundle = new WWW(AllPathFile);
        yield return bundle;
        if (bundle.assetBundle != null)
        {
            if (isTestExits)
            {
                // Unload(true) also destroys objects loaded from the bundle, leaving nothing
                // behind after the check.
                bundle.assetBundle.Unload(true);
                if (callBackObj != null)
                    callBackObj.SendMessage(BackFun, "1");
            }
            else
            {
                // Loading one pack unloads the previous one; Unload(false) keeps assets already
                // taken from it alive.
                F_CleanAllLoadResPack();
                if (!m_ResPack.ContainsKey(packName))
                {
                    var res = bundle.assetBundle;
                    m_ResPack.Add(packName, res);
                }
                if (callBackObj != null)
                    callBackObj.SendMessage(BackFun, "1");
            }
        }
        else
        {
            // Any load failure, including a missing file, reports "-1".
            Debuger.LogError("加载资源包" + packName + "失败，失败原因为：" + bundle.error + "包路径为：" + AllPathFile);
            if (callBackObj != null)
                callBackObj.SendMessage(BackFun, "-1");
        }
    }

    public bool F_IsLoadResPack(string name)
    {
        if (m_ResPack.ContainsKey(name))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks ms/&lt;packName&gt;.assetbundle under V_ResPath.
    /// </summary>
    public bool F_IsExitsResPackFile(string packName)
    {
        string PathFile = "ms/" + packName + ".assetbundle";
        return F_IsExitsFileInRes(PathFile);
    }

    /// <summary>
    /// Same relative path, checked under V_StreamPath.
    /// </summary>
    public bool F_IsExitsFileInFile(string packName)
    {
        string PathFile = "ms/" + packName + ".assetbundle";
        return F_IsExitsFileInStream(PathFile);
    }

    public Texture2D F_GetTextureInResPack(string packName, string ResName)
    {
        // Null when the pack is not cached or lacks the asset; because this is a direct cast, an
        // asset of another type throws InvalidCastException instead.
        Texture2D res = (Texture2D)getObjFromResPack(packName, ResName);
        if (res != null)
        {
            return res;
        }
        else
        {
            Debuger.Log("在资源包：" + packName + "中没有找到图片：" + ResName);
            return null;
        }
    }

    public AudioClip F_GetAudioClipInResPack(string packName, string ResName)
    {
        AudioClip res = (AudioClip)getObjFromResPack(packName, ResName);
        if (res != null)
        {
            return res;
        }
        else
        {
            Debuger.Log("在资源包：" + packName + "中没有找到声效：" + ResName);
            return null;
        }
    }

    public string F_GetStringInResPack(string packName, string ResName)
    {
        // Same lookup and cast rule as the texture getter; returns the asset's text.
        TextAsset oTa = (TextAsset)getObjFromResPack(packName, ResName);
        if (oTa != null)
        {
            string TextInfo = oTa.text;
            return TextInfo;
        }
        else
        {
            Debuger.Log("在资源包：" + packName + "中没有找到配置文件：" + ResName);
            return null;
        }
    }

    /// <summary>
    /// Null covers both an uncached pack and a missing asset name.
    /// </summary>
    private UnityEngine.Object getObjFromResPack(string packName, string ResName)
    {
        if (m_ResPack.ContainsKey(packName))
        {
            UnityEngine.Object res = m_ResPack[packName].Load(ResName);
            if (res != null)
            {
                return res;
            }
        }
        return null;
    }

    /// <summary>
    /// Unload(false) frees bundle data but keeps assets already loaded from it in use.
    /// </summary>
    public void F_CleanAllLoadResPack()
    {
        if (m_ResPack.Count > 0)
        {
            foreach (KeyValuePair<string, AssetBundle> s in m_ResPack)
            {
                s.Value.Unload(false);
            }
            m_ResPack.Clear();
        }
    }
    #endregion

    #region 保存与读取本地文件

    public bool F_IsExitsFileInRes(string fileName)
    {
        string PathFile = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, fileName);
        return File.Exists(PathFile);
    }

    public bool F_IsExitsFileInStream(string fileName)
    {
        string PathFile = Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, fileName);
        return File.Exists(PathFile);
    }

    /// <summary>
    /// Does nothing for a null texture or empty path; the data is always re-encoded as PNG whatever
    /// the file name says.
    /// </summary>
    public void F_SaveImgFromTexture(string PathFile, Texture2D Tex)
    {
        if (Tex != null && !string.IsNullOrEmpty(PathFile))
        {
            string url = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
            // Parent folder is everything before the last '/': "ResPath/icons/a.png" gives
            // "ResPath/icons", which is created if missing.
            url = url.Substring(0, url.LastIndexOf('/'));
            if (!Directory.Exists(url))
            {
                Directory.CreateDirectory(url);
            }

            string fileName = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
            byte[] bytes = Tex.EncodeToPNG();
            File.WriteAllBytes(fileName, bytes);
        }

    }
    public Texture2D F_LoadImgFromResFile(string PathFile)
    {
        if (!string.IsNullOrEmpty(PathFile))
        {
            string fileName = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
            // 32x32 is only a starting size; LoadImage replaces size and format with those of the
            // decoded PNG or JPG data.
            int size_x = 32;
            int size_y = 32;
            if (File.Exists(fileName))
            {
                byte[] bytes = File.ReadAllBytes(fileName);
                Texture2D m_Texture = new Texture2D(size_x, size_y, TextureFormat.ETC2_RGBA8, false);
                m_Texture.LoadImage(bytes);
                return m_Texture;
            }
        }
        // Null for an empty path or a missing file.
        return null;
    }
    /// <summary>
    /// Same as F_LoadImgFromResFile but reads from V_StreamPath.
    /// </summary>
    public Texture2D F_LoadImgFromStreamFile(string PathFile)
    {
        if (!string.IsNullOrEmpty(PathFile))
        {
            string fileName = Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, PathFile);
            int size_x = 32;
            int size_y = 32;
            if (File.Exists(fileName))
            {
                byte[] bytes = File.ReadAllBytes(fileName);
                Texture2D m_Texture = new Texture2D(size_x, size_y, TextureFormat.ETC2_RGBA8, false);
                m_Texture.LoadImage(bytes);
                return m_Texture;
            }
        }
        return null;
    }

    public void F_ChangeResTime(string path)
    {

    }

    /// <summary>
    /// Today's local date as [year, month, day]; F_DeleteFileNearRes rebuilds a DateTime from
    /// indices 0 to 2.
    /// </summary>
    public List<int> F_GetDateTime()
    {
        List<int> info = new List<int>();
        DateTime NowTime = DateTime.Now;
        info.Add(NowTime.Year);
        info.Add(NowTime.Month);
        info.Add(NowTime.Day);
        return info;
    }

    /// <summary>
    /// Path is relative to V_ResPath; true only when the file existed and was deleted.
    /// </summary>
    public bool F_DeleteFile(string pathName)
    {
        string FilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, pathName);
        if (File.Exists(FilePath))
        {
            FileInfo DeleteFile = new FileInfo(FilePath);
            DeleteFile.Delete();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Takes the path as given, unlike the other helpers, and deletes only files directly inside
    /// it; subfolders stay.
    /// </summary>
    public void F_DelPathAllFile(string path)
    {
        if (Directory.Exists(path) && Directory.GetFiles(path).Length > 0)
        {
            foreach (string file in Directory.GetFiles(path))
            {
                File.Delete(file);
            }
        }
    }
    /// <summary>
    /// 删除指定天数之前的资源
    /// </summary>
    /// <param name="path"></param>
    /// <param name="DayTime"></param>
    public void F_DeleteFileNearActive(string path, float DayTime)
    {
        string PathInfo = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, path);
        if (Directory.Exists(PathInfo) && Directory.GetFiles(PathInfo).Length > 0)
        {
            foreach (string file in Directory.GetFiles(PathInfo))
            {
                // Age comes from the creation time. Example: DayTime 7 and a file created 7.5 days
                // ago gives 7.5 >= 7, so it is deleted; subfolders are not scanned.
                DateTime LastWriteTime = Directory.GetCreationTime(file);
                if ((DateTime.Now.Subtract(LastWriteTime).TotalDays) >= DayTime)
                {
                    File.Delete(file);
                }
            }
        }
    }


    /// <summary>
    /// For each chapter whose bundle exists at ms/&lt;name&gt;.assetbundle under V_ResPath, stores
    /// today's date unless a date is already stored, so existing records keep their first date.
    /// </summary>
    public void F_CheckResFileNoWrite()
    {
        string name = string.Empty;
        string url = string.Empty;
        List<int> ResTimeInfo = new List<int>();
        int ChapterId = 0;
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum; i++)
        {
            name = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(i).name;
            url = "ms/" + name + ".assetbundle";
            url = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, url);
            if (File.Exists(url))
            {
                ChapterId = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(i).Id;
                // A null key list means no records exist yet, so the date is saved as for an
                // unrecorded chapter.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey() != null)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey().Contains(ChapterId))
                    {
                        continue;
                    }
                    else
                    {
                        ResTimeInfo = F_GetDateTime();
                        m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(ChapterId, ResTimeInfo);
                        continue;
                    }
                }
                else
                {
                    ResTimeInfo = F_GetDateTime();
                    m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(ChapterId, ResTimeInfo);
                    continue;
                }
            }
        }
    }




    /// <summary>
    /// Removes settings records, not files: a record goes when its bundle is missing under path or
    /// its stored date is DayTime days or more ago.
    /// </summary>
    public void F_DeleteFileNearRes(string path, float DayTime)
    {
        List<int> MissionIdList = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey();
        List<int> MissionTimeInfo = new List<int>();
        string name = string.Empty;
        string url = string.Empty;
        DateTime D1 = new DateTime();
        if (MissionIdList != null)
        {
            for (int i = 0; i < MissionIdList.Count; i++)
            {
                MissionTimeInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionRes(MissionIdList[i]);
                // The rebuilt date is at midnight, so a record saved yesterday is at least one day
                // old at any time today.
                D1 = new DateTime(MissionTimeInfo[0], MissionTimeInfo[1], MissionTimeInfo[2]);

                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(MissionIdList[i]) != null)
                {
                    name = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(MissionIdList[i]).name;
                }
                url = path + "/" + name + ".assetbundle";
                url = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, url);

                if (File.Exists(url))
                {
                    // Example: a date stored 10 days ago with DayTime 7 gives 10 >= 7, so the
                    // record is dropped while the bundle file stays.
                    if ((DateTime.Now.Subtract(D1).TotalDays) >= DayTime)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.F_DelMissionRes(MissionIdList[i]);
                    }

                }
                else
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.F_DelMissionRes(MissionIdList[i]);
                }
            }
        }
    }

    #endregion

    #region 下载文件
    /// <summary>
    /// Downloads an image URL and saves it as PNG under V_ResPath; DownFinsh gets an empty string
    /// only on success.
    /// </summary>
    public void F_DownLoadFile(string url, string PathName, NetManager.RequestCallbackStringTable DownFinsh = null)
    {
        Debuger.Log("下载指定文件：(" + url + ")文件名:" + PathName);
        StartCoroutine(DownImgToLocal(url, PathName, DownFinsh));
    }

    private IEnumerator DownImgToLocal(string url, string FilePathName, NetManager.RequestCallbackStringTable DownFinsh)
    {
        WWW web = new WWW(url);
        yield return web;
        // On a request error or a null texture nothing is reported to DownFinsh.
        if (web.error == null)
        {
            Texture2D newTexture = web.texture;
            if (newTexture != null)
            {
                F_SaveImgFromTexture(FilePathName, newTexture);
                if (DownFinsh != null)
                {
                    DownFinsh(string.Empty);
                }
            }
        }
    }



    /// <summary>
    /// Ignored while a download runs; both modes end at V_ResPath/FileName, FTP through a .tmp file
    /// on a background thread, HTTP through the DownResToLocal coroutine.
    /// </summary>
    public void F_StartDownLoadResPack(string URL, string FileName, string ResName, NetManager.RequestCallbackStringTable DownFinsh = null)
    {
        if (!V_IsDownFile)
        {
            //记录下载
            m_ControlMgr.m_PhoneHelper.GetTimingTrackLelDownloadStart();

            m_DownFilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, FileName);
            m_DownFileTmpPath = m_DownFilePath + ".tmp";

            V_DownLoadName = ResName;
            DownFinsh_CallBack = DownFinsh;
            m_DownUrl = URL;


            V_FinshFileSize = 0;
            string path = m_DownFilePath.Substring(0, m_DownFilePath.LastIndexOf('/'));
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            Debuger.LogError("下载文件路径为：" + m_DownFilePath);

            if (m_IfFtp)//是否使用FTP资源获取方式
            {
                #region FTP下载

                //若续传
                if (File.Exists(m_DownFileTmpPath))
                {
                    // An existing .tmp means an earlier FTP attempt stopped part way; its length
                    // becomes the RETR offset, e.g. a 3,000,000-byte .tmp resumes at byte
                    // 3,000,000.
                    m_DownLoadFileStream = File.OpenWrite(m_DownFileTmpPath);
                    V_FinshFileSize = m_DownLoadFileStream.Length;
                    Debuger.LogError("找到之前下载过的文件，已经下载了：" + V_FinshFileSize);
                    // OpenWrite starts at position 0, so seeking forward by the length puts new
                    // data at the end.
                    m_DownLoadFileStream.Seek(V_FinshFileSize, SeekOrigin.Current);
                }
                //若全新下载
                else
                {
                    m_DownLoadFileStream = new FileStream(m_DownFileTmpPath, FileMode.Create);
                    V_FinshFileSize = 0;
                }
                // Baseline for Update's inactivity timeout.
                m_startTime = DateTime.Now.Ticks;
                m_tmpThread = new System.Threading.Thread(DownLoadingFun);
                m_tmpThread.IsBackground = true;
                m_tmpThread.Start();
                V_IsDownFile = true;

                #endregion
            }
            else
            {
                #region 正常HTTP方式下载

                V_FinshFileSize = 0;
                m_timeDownLoadResGo = 0;
                readCountAll = 0;
                V_IsDownFile = true;
                // Started by name so Update, the coroutine itself and StopDownLoad can end it with
                // StopCoroutine("DownResToLocal").
                StartCoroutine("DownResToLocal");

                #endregion
            }
        }
    }

    /// <summary>
    /// Fetches m_DownUrl in one WWW request and writes the whole body straight to the final path,
    /// with no .tmp file.
    /// </summary>
    IEnumerator DownResToLocal()
    {
        // Milliseconds (ticks / 10000), used only to log how long the request took.
        long timeout = System.DateTime.Now.Ticks / 10000;
        Debug.LogError(timeout + ",下载请求：" + m_DownUrl);
        downRes = new WWW(m_DownUrl);
        yield return downRes;
        Debug.LogError((System.DateTime.Now.Ticks / 10000 - timeout) + ",下载完成：" + m_DownUrl);
        if (downRes.error == null)
        {
            // Skips the write when the download was stopped while the request was in flight.
            if (V_IsDownFile)
            {
                FileStream m_DownLoadFileStream = new FileStream(m_DownFilePath, FileMode.Create);
                m_DownLoadFileStream.Write(downRes.bytes, 0, downRes.bytesDownloaded);
                Debuger.LogError("下载完成");
                V_IsDownFile = false;
                m_DownLoadFileStream.Flush();
                m_DownLoadFileStream.Close();
                Debuger.LogError("移动文件完成");
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DownLoadComplete, "1", null);
                Debuger.Log("下载过程Abort");
                StopCoroutine("DownResToLocal");
                downRes.Dispose();
                downRes = null;
            }
        }
        else
        {
            if (V_IsDownFile)
            {
                m_timeDownLoadResGo = 0;
                readCountAll = 0;
                Debuger.Log("下载过程中出错，错误信息为：" + downRes.error);
                V_IsDownFile = false;
                StopCoroutine("DownResToLocal");
                downRes.Dispose();
                downRes = null;
                Debuger.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }
        }
    }


    /// <summary>
    /// Records V_DownLoadName, then ends the download; in FTP mode the .tmp file stays so the next
    /// start resumes, in HTTP mode the request is disposed.
    /// </summary>
    public void StopDownLoad()
    {
        if (V_IsDownFile)
        {
            if (V_DownLoadName != string.Empty)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_Insert(V_DownLoadName);
            }
            if (m_IfFtp)
            {
                #region ftp下载
                //断点续传
                V_IsDownFile = false;
                //关闭线程
                m_tmpThread.Abort();
                //关闭流  释放资源
                m_DownLoadFileStream.Close();

                // The callback fires only once the RETR response and stream exist, that is, after
                // the transfer had begun.
                if (ftpStream != null && response != null && DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
                #endregion
            }
            else
            {
                #region HTTP下载
                m_timeDownLoadResGo = 0;
                readCountAll = 0;
                Debuger.Log("下载过程中出错，错误信息为：" + downRes.error);
                V_IsDownFile = false;
                StopCoroutine("DownResToLocal");
                downRes.Dispose();
                downRes = null;
                Debuger.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
                #endregion
            }
        }
    }

    /// <summary>
    /// Worker thread body: a SIZE request sets V_DownFileSize, then RETR from offset
    /// V_FinshFileSize streams into the .tmp file; the callback and completion event are raised
    /// from this thread.
    /// </summary>
    void DownLoadingFun()
    {
        try
        {
            //获取文件大小
            Uri u = new Uri(m_DownUrl);
            FtpWebRequest reqFtp = (FtpWebRequest)FtpWebRequest.Create(u);
            reqFtp.Method = "SIZE";
            reqFtp.Credentials = new NetworkCredential(m_FtpUserName, m_FtpPassWord);
            FtpWebResponse res = reqFtp.GetResponse() as FtpWebResponse;
            V_DownFileSize = res.ContentLength;
            res.Close();

            #region 与FTP建立通讯（响应）
            this.m_FtpDownRequest = (FtpWebRequest)FtpWebRequest.Create(u);
            this.m_FtpDownRequest.Method = "RETR";
            // The server starts sending at the byte count already in the .tmp file.
            this.m_FtpDownRequest.ContentOffset = this.V_FinshFileSize; //指定断点续传
            this.m_FtpDownRequest.UseBinary = true;
            this.m_FtpDownRequest.Credentials = new NetworkCredential(m_FtpUserName, m_FtpPassWord);
            #endregion
        }
        catch (Exception echo)
        {
            // The flag is already false when Update's timeout or StopDownLoad aborted this thread,
            // so those paths alone report the failure.
            if (V_IsDownFile)
            {
                V_IsDownFile = false;
                Debuger.LogError("ftp下载错误：" + echo.Message);
                m_DownLoadFileStream.Flush();
                m_DownLoadFileStream.Close();
                Debuger.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }
            return;
        }

        Debuger.Log("获得文件大小为（mb）：" + V_DownFileSize);
        try
        {
            this.ftpStream = null;
            this.response = null;
            this.response = this.m_FtpDownRequest.GetResponse() as FtpWebResponse;
            this.ftpStream = response.GetResponseStream();

            int bufferLength = 2048;
            byte[] buffer = new byte[bufferLength];
            // Reads 2048-byte chunks until Read returns 0 at end of stream.
            int readCount = ftpStream.Read(buffer, 0, bufferLength);

            while (readCount > 0)
            {
                // Refreshing per chunk makes Update's timeout measure silence rather than total
                // time.
                m_startTime = DateTime.Now.Ticks;
                this.m_DownLoadFileStream.Write(buffer, 0, readCount);
                this.V_FinshFileSize += readCount;
                readCount = ftpStream.Read(buffer, 0, bufferLength);
            }
        }
        catch (Exception echo)
        {
            if (V_IsDownFile)
            {
                Debuger.Log("下载过程中出错，错误信息为：" + echo.Message);
                V_IsDownFile = false;
                m_DownLoadFileStream.Flush();
                m_DownLoadFileStream.Close();
                if (ftpStream != null)
                    ftpStream.Close();
                if (response != null)
                    response.Close();
                Debuger.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }
            return;
        }
        Debuger.LogError("下载完成");
        V_IsDownFile = false;
        ftpStream.Close();
        m_DownLoadFileStream.Close();
        response.Close();
        // Any earlier file is replaced and the finished .tmp renamed, so FTP never leaves a
        // partial file at the final path.
        if (File.Exists(m_DownFilePath))
            File.Delete(m_DownFilePath);
        File.Move(m_DownFileTmpPath, m_DownFilePath);
        Debuger.LogError("移动文件完成");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DownLoadComplete, "1", null);
        Debuger.Log("下载过程Abort");
    }
    #endregion

    void InitHasMissionResInfo()
    {
        // String table entry 50010 holds a comma-separated list of pack names; an empty entry
        // yields a list with one empty string.
        string ResNameList = m_ControlMgr.m_DBMgr.F_GetStrById(50010);
        char[] charInof = new char[] { ',' };
        string[] splitInfo = ResNameList.Split(charInof);
        m_HasMissionResName = new List<string>(splitInfo);
    }

    public bool F_IsHasMissionRes(string MissionName)
    {
        if (m_HasMissionResName != null)
        {
            return m_HasMissionResName.Contains(MissionName);
        }
        return false;
    }
}
