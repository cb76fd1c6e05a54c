/*
 * Builds NGUI atlases at runtime from single textures and caches them by name, so UISprite widgets
 * can show images loaded from PNG files, Resources, memory or the web. Each cache entry holds a
 * texture, a new material, a holder GameObject parented under this manager, and the UIAtlas on
 * that holder. Sprites are added to the atlas as rectangles over the texture. The public F_Change
 * methods find or create an entry and then point the given UISprite at its atlas and sprite name.
 * Each entry carries a TagetName group used for bulk removal, and F_RemoveAllAtlas keeps only the
 * entries tagged "loading".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class AtlasManager : ViewBase 
{
    /// <summary>
    /// One cached atlas and the objects it holds.
    /// </summary>
    private class ManualRes
    {
        public Texture2D m_Img;
        public UIAtlas m_Atlas;
        public Material m_mat;
        public GameObject m_ResObj;
        public string m_SpringName = "Image";
        public string m_TagetName = string.Empty;
    }

    /// <summary>
    /// Keyed by the image path or name that callers pass in; each entry may hold several sprites.
    /// </summary>
    private Dictionary<string, ManualRes> m_resDic = new Dictionary<string, ManualRes>();

    /// <summary>
    /// 更新Image显示，ImagePath为从Res下载的文件路径
    /// </summary>
    public void F_ChangeImageAtlas(UISprite Image, string ImagePath, string SpriteName = "AllPngWH", string TagetName = "")
    {
        if (Image != null && ImagePath != string.Empty)
        {
            //读取文件并加载后缓存到图集明细中
            if (!F_IsImgInResDic(ImagePath, SpriteName))
            {
                Texture2D LoadPng = GetPngTexture(ImagePath);
                if (LoadPng != null)
                {
                    // The default sprite covers the whole texture, from (0,0) to its width and
                    // height.
                    CreatRes(ImagePath, LoadPng, SpriteName, new Rect(0, 0, LoadPng.width, LoadPng.height), TagetName);
                }
                else
                {
                    Debug.LogError("没有找到指定资源，无法创建图像,图像路径：" + ImagePath);
                    return;
                }

            }
            //查找后应用渲染实例
            if (m_resDic.ContainsKey(ImagePath))
            {
                Image.atlas = m_resDic[ImagePath].m_Atlas;
                Image.spriteName = SpriteName;
                // Resizes the widget to the sprite's pixel size.
                Image.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 更新Image显示，ImagePath为从Res下载的文件路径
    /// </summary>
    public void F_ChangeImageAtlasFromResPack(UISprite Image, string res, Texture2D LoadPng, string SpriteName = "AllPngWH", string TagetName = "")
    {
        if (Image != null && res != string.Empty)
        {
            //读取文件并加载后缓存到图集明细中
            if (!F_IsImgInResDic(res, SpriteName))
            {
                if (LoadPng != null)
                {
                    CreatRes(res, LoadPng, SpriteName, new Rect(0, 0, LoadPng.width, LoadPng.height), TagetName);
                }
                else
                {
                    return;
                }
            }
            //查找后应用渲染实例
            if (m_resDic.ContainsKey(res))
            {
                Image.atlas = m_resDic[res].m_Atlas;
                Image.spriteName = SpriteName;
                Image.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 更新Image显示，ImagePath为从Res下载的文件路径
    /// </summary>
    public void F_ChangePartImageAtlas(UISprite Image, string ImagePath, string SpriteName, Rect ImageRect, string TagetName = "")
    {
        // Several sprites can share one texture this way. Calls with the same ImagePath but
        // different SpriteName and ImageRect add rectangles to one atlas, for example (0,0,64,64)
        // and (64,0,64,64) on a 128x64 sheet.
        if (Image != null && ImagePath != string.Empty && SpriteName != string.Empty)
        {
            //读取文件并加载后缓存到图集明细中
            if (!F_IsImgInResDic(ImagePath, SpriteName))
            {
                // When the entry already exists and only the sprite is new, this texture is loaded
                // but not stored; CreatRes only adds the rectangle.
                Texture2D LoadPng = GetPngTexture(ImagePath);
                if (LoadPng == null)
                {
                    Debug.LogError("没有找到指定资源，无法创建图像,图像路径：" + ImagePath);
                    return;
                }
                CreatRes(ImagePath, LoadPng, SpriteName, ImageRect, TagetName);
            }
            //查找后应用渲染实例
            if (m_resDic.ContainsKey(ImagePath))
            {
                Image.atlas = m_resDic[ImagePath].m_Atlas;
                Image.spriteName = SpriteName;
                Image.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 更新Image贴图属性，ImagePath为从Res下载的文件路径
    /// </summary>
    public void F_ChangeImageTexture(UISprite Image, string ImagePath)
    {
        if (Image != null && ImagePath != string.Empty)
        {
            Texture2D LoadPng = GetPngTexture(ImagePath);
            if (LoadPng != null)
            {
                // Swaps the main texture of the sprite's current atlas material, which changes
                // every sprite drawn from that atlas.
                Image.atlas.spriteMaterial.mainTexture = LoadPng;
                Image.MarkAsChangedLite();
                Image.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 更新图像属性，LoadPng为已加载图像
    /// </summary>
    public void F_ChangeImageTexture(UISprite Image, Texture2D LoadPng)
    {
        if (Image != null && LoadPng != null)
        {
            Image.atlas.spriteMaterial.mainTexture = LoadPng;
            Image.MarkAsChangedLite();
            Image.MakePixelPerfect();
        }
    }

    /// <summary>
    /// 来自Texture2d内存中的拼图过度属性
    /// </summary>
    public void F_ChangeImageFromTexture2d(UISprite Image, Texture2D TextureData, string ImageName, string SpriteName = "AllPngWH", string TagetName = "")
    {
        // ImageName is the cache key; if that key already has this sprite, the cached atlas is
        // reused and TextureData is ignored.
        if (Image != null && TextureData != null && ImageName != string.Empty)
        {
            //判断图集信息是否在当前图集中
            if (!F_IsImgInResDic(ImageName, SpriteName))
            {

                //当不在集合图集中的时候进行解析内存到图集进行处理
                CreatRes(ImageName, TextureData, SpriteName, new Rect(0, 0, TextureData.width, TextureData.height), TagetName);
            }
            if (m_resDic.ContainsKey(ImageName))
            {
                Image.atlas = m_resDic[ImageName].m_Atlas;
                Image.spriteName = SpriteName;
                Image.MakePixelPerfect();
            }
        }
        else
        {
            Debug.LogError("没有找到指定资源，无法创建图像");
            return;
        }
    }

    /// <summary>
    /// 来自Texture2d内存中的动画帧过度属性
    /// </summary>
    public UIAtlas F_ChangeAnimFromTexture2d(Texture2D TextureData, string ImageName, UIAtlas AnimAtlas, string TagetName = "")
    {
        if (TextureData != null && ImageName != string.Empty && AnimAtlas != null)
        {
            //判断图集信息是否在当前图集中
            if (!m_resDic.ContainsKey(ImageName))
            {
                //当不在集合图集中的时候进行解析内存到图集进行处理
                copyNewRes(ImageName, TextureData, AnimAtlas, TagetName);
            }
            if (m_resDic.ContainsKey(ImageName))
            {
                return m_resDic[ImageName].m_Atlas;
            }
            else
            {
                Debug.LogError("未创建成功");
                return null;
            }
        }
        else
        {
            Debug.LogError("没有找到指定资源，无法创建图像");
            return null;
        }
    }

    /// <summary>
    /// 创建图像资源
    /// </summary>
    private void CreatRes(string ImgName, Texture2D TextureData, string spriteName, Rect ImageRect, string TagetName)
    {
        // An existing entry is reused and only gains the new sprite, and TextureData then goes
        // unused.
        if (!m_resDic.ContainsKey(ImgName))
        {
            ManualRes tagA = new ManualRes();
            tagA.m_Img = TextureData;
            // This renames the caller's texture to the cache key.
            tagA.m_Img.name = ImgName;

            //new material
            tagA.m_mat = new Material(Shader.Find("Unlit/Transparent Colored"));
            tagA.m_mat.name = ImgName + "_mat";
            tagA.m_mat.mainTexture = tagA.m_Img;

            //new obj resPack
            tagA.m_ResObj = new GameObject();
            tagA.m_ResObj.name = ImgName;
            tagA.m_ResObj.transform.localPosition = new Vector3(0, 0, 0);
            tagA.m_ResObj.transform.localScale = new Vector3(0, 0, 0);
            tagA.m_ResObj.transform.localRotation = Quaternion.identity;
            // Parenting under this manager ties the holder object's lifetime to the manager.
            tagA.m_ResObj.transform.parent = this.transform;
            //new Atlas
            tagA.m_Atlas = tagA.m_ResObj.AddComponent<UIAtlas>();
            tagA.m_Atlas.spriteMaterial = tagA.m_mat;

            tagA.m_TagetName = TagetName;
            m_resDic.Add(ImgName, tagA);
        }
        // Sprite creation also runs for entries that already existed, which is how extra sprites
        // join one atlas.
        if (m_resDic[ImgName].m_Atlas != null)
        {
            createSprite(m_resDic[ImgName].m_Atlas, spriteName, ImageRect);
        }
    }

    /// <summary>
    /// 创建图集
    /// </summary>
    private void createSprite(UIAtlas Atlas, string spriteName, Rect ImageRect)
    {
        if (Atlas != null)
        {
            UIAtlas.Sprite tag = new UIAtlas.Sprite();
            tag.name = spriteName;
            // The rectangle is given in texture pixels.
            tag.outer.Set(ImageRect.x, ImageRect.y, ImageRect.width, ImageRect.height);
            Atlas.spriteList.Add(tag);
        }
        else
        {
            Debug.LogError("没有在缓存中加载指定Atlas");
        }
    }

    /// <summary>
    /// 拷贝资源
    /// </summary>
    private void copyNewRes(string ImgName, Texture2D TextureData, UIAtlas TagetAtlas, string TagetName)
    {
        // Creates the same objects as CreatRes but takes its sprite list from TagetAtlas, so the
        // template's frame rectangles apply to the new texture.
        if (!m_resDic.ContainsKey(ImgName))
        {
            ManualRes tagA = new ManualRes();
            tagA.m_Img = TextureData;
            tagA.m_Img.name = ImgName;

            //new material
            tagA.m_mat = new Material(Shader.Find("Unlit/Transparent Colored"));
            tagA.m_mat.name = ImgName + "_mat";
            tagA.m_mat.mainTexture = tagA.m_Img;

            //new obj resPack
            tagA.m_ResObj = new GameObject();
            tagA.m_ResObj.name = ImgName;
            tagA.m_ResObj.transform.localPosition = new Vector3(0, 0, 0);
            tagA.m_ResObj.transform.localScale = new Vector3(0, 0, 0);
            tagA.m_ResObj.transform.localRotation = Quaternion.identity;
            tagA.m_ResObj.transform.parent = this.transform;
            //new Atlas
            tagA.m_Atlas = tagA.m_ResObj.AddComponent<UIAtlas>();
            tagA.m_Atlas.spriteList = TagetAtlas.spriteList;
            tagA.m_Atlas.spriteMaterial = tagA.m_mat;

            tagA.m_TagetName = TagetName;
            m_resDic.Add(ImgName, tagA);
        }
    }

    /// <summary>
    /// 获取Png图像
    /// </summary>
    private Texture2D GetPngTexture(string PathName)
    {
        Texture2D LoadPng = null;
        // This is only the starting size, because LoadImage resizes the texture to the PNG's
        // dimensions.
        int Width = 32, Height = 32;

        //从可写目录加载指定Res资源
        string pathName = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathName + ".png");
        if (File.Exists(pathName))
        {
            byte[] images = File.ReadAllBytes(pathName);
            LoadPng = new Texture2D(Width, Height, TextureFormat.ETC2_RGBA8, false);
            LoadPng.LoadImage(images);
        }
        else
        {
            pathName = Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, PathName + ".png");
            if (File.Exists(pathName))
            {
                byte[] images = File.ReadAllBytes(pathName);
                LoadPng = new Texture2D(Width, Height, TextureFormat.ETC2_RGBA8, false);
                LoadPng.LoadImage(images);
            }
            else
            {
                LoadPng = (Texture2D)Resources.Load(PathName, typeof(Texture2D));
            }
        }
        return LoadPng;
    }

    /// <summary>
    /// 检查对应的图像是否在图集中，如果没有在返回False
    /// </summary>
    public bool F_IsImgInResDic(string ImagePath, string spriteName = "AllPngWH")
    {
        //判断图集信息是否在当前图集中
        if (m_resDic.ContainsKey(ImagePath) && m_resDic[ImagePath].m_Atlas.GetSprite(spriteName) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查Res是否在图集中,如果有则返回这个图集
    /// </summary>
    public UIAtlas F_IsResInResDic(string ResName)
    {
        if (m_resDic.ContainsKey(ResName))
        {
            return m_resDic[ResName].m_Atlas;
        }
        return null;
    }

    /// <summary>
    /// 破坏所有图像依赖资源
    /// </summary>
    public void F_RemoveAllAtlas()
    {
        List<string> delTag = new List<string>();
        foreach (KeyValuePair<string, ManualRes> tag in m_resDic)
        {
            // Entries tagged "loading" survive this call.
            if (tag.Value.m_TagetName != "loading")
            {
                tag.Value.m_Img = null;
                DestroyObject(tag.Value.m_mat);
                tag.Value.m_mat = null;
                DestroyObject(tag.Value.m_Atlas);
                tag.Value.m_Atlas = null;
                DestroyObject(tag.Value.m_ResObj);
                tag.Value.m_ResObj = null;
                delTag.Add(tag.Key);
            }
            
        }

        // Keys are removed after the loop, because changing a dictionary while enumerating it
        // throws.
        for (int i = 0; i < delTag.Count; i++)
        {
            if (m_resDic.ContainsKey(delTag[i]))
            {
                m_resDic.Remove(delTag[i]);
            }
        }


        // Unloads assets that are no longer referenced, such as the textures dropped above.
        Resources.UnloadUnusedAssets();
        System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// 销毁指定资源
    /// </summary>
    private void DelResByPathName(string pathName)
    {
        if (m_resDic.ContainsKey(pathName))
        {
            // Destroying the holder object also removes its UIAtlas component; the material is not
            // destroyed here.
            DestroyObject(m_resDic[pathName].m_ResObj);
            m_resDic[pathName].m_ResObj = null;
            m_resDic.Remove(pathName);
        }
    }

    /// <summary>
    /// 清除指定依赖关系的资源
    /// </summary>
    public void F_DelResByTagetStr(string TagetStr,bool IfGC = true)
    {
        // With IfGC false no entry is removed, and only the asset unload runs.
        if (IfGC)
        {
            List<string> delTag = new List<string>();
            foreach (KeyValuePair<string, ManualRes> tag in m_resDic)
            {
                if (tag.Value.m_TagetName == TagetStr)
                {
                    delTag.Add(tag.Key);
                }
            }

            for (int i = 0; i < delTag.Count; i++)
            {
                DelResByPathName(delTag[i]);
            }
        }
        
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 从Web加载图像
    /// </summary>
    public void F_ChangeImageAtlasFromWeb(UISprite Image, string Url, string SpriteName = "AllPngWH")
    {
        // Takes the cache key from the URL's last segment without its extension: ".../pic.png"
        // gives "/pic.png", then "pic", then "web/pic". A name without a dot is kept whole.
        string FilePathName = Url.Substring(Url.LastIndexOf('/'));
        int DotIndex = FilePathName.LastIndexOf('.');
        FilePathName = FilePathName.Substring(1, (DotIndex > 0 ? DotIndex : FilePathName.Length) - 1);
        FilePathName = "web/" + FilePathName;

        StartCoroutine(DownImgToLocal(Url, FilePathName, Image));
    }

    private IEnumerator DownImgToLocal(string url,string FilePathName,UISprite image)
    {
        WWW web = new WWW(url);
        // Resumes once the download completes.
        yield return web;
        Texture2D newTexture = web.texture;
        // The sprite may have been destroyed while waiting, and Unity's null check skips it in
        // that case. Once "web/<name>" is cached with the default sprite, a later download of the
        // same URL is ignored.
        if (newTexture != null && image != null)
        {
            F_ChangeImageFromTexture2d(image, newTexture, FilePathName);
        }
    }

}
