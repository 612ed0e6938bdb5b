/*
 * Extends the built-in loader so its materials use a shader given at construction, and also evicts
 * an asset bundle's cached data. Material creation stays with the base class, and the shader is
 * swapped on the result. removeAssetBundle drops the bundle from the loader and finds every cached
 * SWF context loaded from it. For each one it clears textures under that context's prefix through
 * MLClearTextureMatchingPrefix, then removes the context from the global cache.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.tools;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

using ICSharpCode.SharpZipLib.Zip;

/*
 *  swfPrefixのフォルダまで必要です 
 *   BuiltinResourceLoader を拡張して、マテリアルのシェーダーを独自で設定できるようにしました
*/
public class UniSwfCustomShaderResourceLoaderForAssetBundle : BuiltinResourceLoader
{
    public Shader baseBitmapShader;

    public UniSwfCustomShaderResourceLoaderForAssetBundle(Shader shader) : base()
    {
        baseBitmapShader = shader;
    }

    public override SwfAssetContext loadSWF(string swfUri)
    {
        SwfAssetContext assetContext = MovieClipPlayer.rootResourceLoader.loadSWF(swfUri);
        AppUtility.Assert(assetContext != null, swfUri + "のロードに失敗しました", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
        assetContext.resourceLoader = this;
        return assetContext;
    }

    /// <summary>
    /// The shader is replaced only when the base returns a material and a shader was supplied.
    /// Otherwise the base result passes through unchanged.
    /// </summary>
    public override Material getMaterial(MovieClipPlayer player, SwfAssetContext assetContext, DisplayObjectInfo dispInfo, BitmapAssetInfo bmpInfo)
    {
        Material m = base.getMaterial(player, assetContext, dispInfo, bmpInfo);
        if (m != null && baseBitmapShader != null)
        {
            m.shader = baseBitmapShader;
        }

        return m;
    }

    public override Material getCharMaterial(BitmapTextField txt, SwfAssetContext assetContext
    , BitmapFontAssetInfo fontInfo, BitmapFontCharInfo charInfo, BitmapAssetInfo bmpInfo)
    {
        Material m = base.getCharMaterial(txt, assetContext, fontInfo, charInfo, bmpInfo);
        if (m != null && baseBitmapShader != null)
        {
            m.shader = baseBitmapShader;
        }

        return m;
    }

    /// <summary>
    /// Contexts are matched by reference to the bundle. Their textures are cleared under the prefix
    /// normalised by fixAssetBundleUri.
    /// </summary>
    public static void removeAssetBundle(BuiltinResourceLoader loader, AssetBundle bundle)
    {
        loader.enableAssetBundleResorceLoader = true; /* previous implement is wrong.it set false.*/
        loader.bundles.Remove(bundle);
		
		/* clearing the cache has to be optimized.
           there is a better way, if bundle and all textures get destroyed.*/
        List<string> keys = new List<string>();
        foreach (KeyValuePair<string, SwfAssetContext> kv in MovieClipPlayer.getGlobalContextCache())
        {
            SwfAssetContext ctx = kv.Value;
            if (kv.Value.assetBundle == bundle)
            {
                MLClearTextureMatchingPrefix(ctx.textureManager as TextureManager, BuiltinResourceLoader.fixAssetBundleUri((string)ctx.swfPrefix));
                keys.Add(kv.Key);
            }
        }

        // Keys are collected first and removed after enumeration, because changing the dictionary
        // while enumerating it throws InvalidOperationException.
        for (int i = 0; i < keys.Count; i++)
        {
            MovieClipPlayer.getGlobalContextCache().Remove(keys[i]);
        }
    }

    /// <summary>
    /// Picks texture URIs that start with swfPrefix and whose texture is still among the loaded
    /// Texture objects. It unloads those textures, then deletes their entries from the materials,
    /// textures and embedded-texture maps. The deletions happen after the loop, because the
    /// textures dictionary is being enumerated inside it.
    /// </summary>
    public static void MLClearTextureMatchingPrefix(TextureManager textureManager, string swfPrefix)
    {
        Texture[] allFoundTextures = (Texture[])Resources.FindObjectsOfTypeAll(typeof(Texture));

        List<string> textureUrisToUnload = new List<string>();
        foreach (string textureUri in textureManager.textures.Keys)
        {
            if (Array.IndexOf(allFoundTextures, textureManager.textures[textureUri]) != -1 && textureUri.StartsWith(swfPrefix))
            {
                textureUrisToUnload.Add(textureUri);

                // Outside the editor, every match is unloaded. Inside the editor, matches are
                // unloaded only when TextureManager.allowEditorUnload is set. Embedded textures
                // are never unloaded, though their map entries are still removed.
                if (!Application.isEditor || (Application.isEditor && TextureManager.allowEditorUnload))
                {
                    if (!textureManager.embededTextures.ContainsKey(textureUri))
                        Resources.UnloadAsset(textureManager.textures[textureUri]);
                }
            }
        }

        for (int i = 0; i < textureUrisToUnload.Count; i++)
        {
            if (textureManager.materials.ContainsKey(textureUrisToUnload[i]))
                textureManager.materials.Remove(textureUrisToUnload[i]);
            if (textureManager.textures.ContainsKey(textureUrisToUnload[i]))
                textureManager.textures.Remove(textureUrisToUnload[i]);
            if (textureManager.embededTextures.ContainsKey(textureUrisToUnload[i]))
                textureManager.embededTextures.Remove(textureUrisToUnload[i]);

            // Also drops any material entry keyed by the URI plus "_A".
            string unmaksedUri = textureUrisToUnload[i] + "_A";
            if (textureManager.materials.ContainsKey(unmaksedUri))
                textureManager.materials.Remove(unmaksedUri);
        }
    }
}
