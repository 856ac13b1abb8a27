/*
 * Loads the union flag textures and keeps them by name. Awake publishes the instance.
 * LoadFlagAssets reads the flag count and the resource prefixes from the union flag table, builds
 * four asset names for each flag, and asks AssetsMgr to load them from one bundle. onLoadFlagRes
 * then stores the loaded textures in Dic_TexTure.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceMgr : MonoBehaviour {
    private static ResourceMgr m_Instance;
    public Dictionary<string, Texture2D> Dic_TexTure = new Dictionary<string, Texture2D>();
    public static ResourceMgr Instance {
        get { return m_Instance; }
    }

    void Awake() {
        m_Instance = this;
    }
    public void LoadFlagAssets() {
        int count = int.Parse(FGetTableValue.Get_Union_Flag_string(101, "num"));        
        string[] AssetNames = new string[count * 4];
        string res;
        int j = 0;
        // Flag rows start at 101. With count 2 and prefixes "x" and "y", the names are x_1 through
        // x_4, then y_1 through y_4.
        for (int i = 0; i < count; i++) {
            res = FGetTableValue.Get_Union_Flag_string(101 + i, "res");
            for (int a = 1; a < 5; a++) {
                AssetNames[j] = string.Format("{0}_{1}", res, a);
                j++;
            }
        }




        AssetsMgr.Instance.GetAsset(onLoadFlagRes, "TextureA.ab", AssetNames);
    }
    void onLoadFlagRes(List<Texture2D> textures) {
        if (textures.Count < 1) {
            return;
        }
        for (int i = 0; i < textures.Count; i++) {
            // Dictionary.Add throws if a texture name is already stored, so a second load of the
            // same names fails here.
            Dic_TexTure.Add(textures[i].name, textures[i]);
        }
    }

    void Start () {
    }
}
