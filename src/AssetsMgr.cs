/*
 * Loads a bundle file from StreamingAssets and passes the callback the textures found under the
 * asked names, in the asked order. Names the bundle lacks are skipped, so the list can be shorter
 * than assetNames or empty. The callback runs before GetAsset returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AssetsMgr : Singleton<AssetsMgr>
{
    /// <summary>Loads the bundle from StreamingAssets and hands over the named textures it holds.</summary>
    public void GetAsset(Action<List<Texture2D>> callback, string bundleName, string[] assetNames)
    {
        AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, bundleName));
        List<Texture2D> textures = new List<Texture2D>();
        foreach (string assetName in assetNames)
        {
            Texture2D texture = bundle.LoadAsset<Texture2D>(assetName);
            if (texture != null)
            {
                textures.Add(texture);
            }
        }
        callback(textures);
    }
}
