/*
 * Resource loader that builds bitmap materials with a shader given at construction. SWF loading
 * goes to the root loader, and the returned context is then pointed at this loader. Each material
 * request loads the texture from Resources and wraps it in a new material. There is no caching,
 * and unload reports false.
 */
using UnityEngine;

using pumpkin.swf;

public class UniSwfCustomShaderResourceLoader : ISwfResourceLoader
{
    private Shader baseBitmapShader;

    public UniSwfCustomShaderResourceLoader(Shader shader)
    {
        baseBitmapShader = shader;
    }

    public SwfAssetContext loadSWF(string swfUri)
    {
        SwfAssetContext assetContext = MovieClipPlayer.rootResourceLoader.loadSWF(swfUri);
        AppUtility.Assert(assetContext != null, swfUri + "のロードに失敗しました", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
        // The context records this instance as its resource loader after the null assertion.
        assetContext.resourceLoader = this;
        return assetContext;
    }

    public Material getMaterial(MovieClipPlayer player, SwfAssetContext assetContext, DisplayObjectInfo dispInfo, BitmapAssetInfo bmpInfo)
    {
        return CreateMaterial(assetContext, bmpInfo);
    }

    public virtual Material getCharMaterial(BitmapTextField txt, SwfAssetContext assetContext
        , BitmapFontAssetInfo fontInfo, BitmapFontCharInfo charInfo, BitmapAssetInfo bmpInfo)
    {
        return CreateMaterial(assetContext, bmpInfo);
    }

    public bool unloadSWF(string swfUri)
    {
        return false;
    }

    /// <summary>
    /// The texture path is swfPrefix plus textureUri. A missing texture returns null before the
    /// shader is checked. A null shader throws. Each call creates a new white-tinted material, and
    /// the material and texture are both named after the path.
    /// </summary>
    private Material CreateMaterial(SwfAssetContext assetContext, BitmapAssetInfo bmpInfo)
    {
        string texturePath = assetContext.swfPrefix + bmpInfo.textureUri;
        Texture texture = (Texture)Resources.Load(texturePath);
        if (texture == null)
        {
            return null;
        }

        if (baseBitmapShader == null)
        {
            throw new System.Exception();
        }

        Material material = new Material(baseBitmapShader);
        material.color = new Color(1f, 1f, 1f, 1f);
        material.name = texturePath;
        texture.name = texturePath;
        material.mainTexture = texture;
        return material;
    }
}
