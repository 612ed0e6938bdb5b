// Stand-in for the UniSWF Flash UI plug-in (pumpkin.swf assets and loaders): the plug-in can't be had here; no SWF ships, so a clip's symbols come only from an optional plain description (TextAsset JSON at the SWF's Resources path).
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace pumpkin.swf
{
    // "path/file.swf:Symbol" split into the SWF path and the symbol (linkage) name.
    public class SwfURI
    {
        public string swf;
        public string linkage;
        public string swfPrefix;

        public SwfURI(string uri)
        {
            uri = uri ?? string.Empty;
            int i = uri.LastIndexOf(':');
            swf = i >= 0 ? uri.Substring(0, i) : uri;
            linkage = i >= 0 ? uri.Substring(i + 1) : string.Empty;
            int slash = swf.LastIndexOf('/');
            swfPrefix = slash >= 0 ? swf.Substring(0, slash + 1) : string.Empty;
        }
    }

    public class DisplayObjectInfo
    {
        public string name;
        public string symbolName;
        public string text;
        public float x;
        public float y;
        public float width;
        public float height;
        public float scaleX = 1f;
        public float scaleY = 1f;
        public float rotation;
        public float alpha = 1f;
    }

    public class BitmapAssetInfo
    {
        public string textureUri;
    }

    public class BitmapFontAssetInfo
    {
        public string fontName;
    }

    public class BitmapFontCharInfo
    {
        public int charCode;
    }

    internal class SwfSymbol
    {
        public int frameCount = 1;
        public Dictionary<string, int> labels = new Dictionary<string, int>();
        public List<int> stops = new List<int>();
        public List<DisplayObjectInfo> children = new List<DisplayObjectInfo>();
    }

    public class TextureManager
    {
        public static bool allowEditorUnload;

        public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Dictionary<string, Material> materials = new Dictionary<string, Material>();
        public Dictionary<string, Texture> embededTextures = new Dictionary<string, Texture>();
    }

    public class SwfAssetContext
    {
        public string swfUri;
        public string swfPrefix;
        public ISwfResourceLoader resourceLoader;
        public AssetBundle assetBundle;
        public TextureManager textureManager = new TextureManager();
        internal readonly Dictionary<string, SwfSymbol> symbols = new Dictionary<string, SwfSymbol>();

        public SwfAssetContext(string swfUri, ISwfResourceLoader resourceLoader)
        {
            this.swfUri = swfUri;
            this.resourceLoader = resourceLoader;
            swfPrefix = new SwfURI(swfUri).swfPrefix;
        }

        internal SwfSymbol getSymbol(string linkage)
        {
            SwfSymbol s;
            return linkage != null && symbols.TryGetValue(linkage, out s) ? s : null;
        }
    }

    public interface ISwfResourceLoader
    {
        SwfAssetContext loadSWF(string swfUri);
        Material getMaterial(MovieClipPlayer player, SwfAssetContext assetContext, DisplayObjectInfo dispInfo, BitmapAssetInfo bmpInfo);
        Material getCharMaterial(BitmapTextField txt, SwfAssetContext assetContext, BitmapFontAssetInfo fontInfo, BitmapFontCharInfo charInfo, BitmapAssetInfo bmpInfo);
        bool unloadSWF(string swfUri);
    }

    public class BuiltinResourceLoader : ISwfResourceLoader
    {
        public List<AssetBundle> bundles = new List<AssetBundle>();
        public bool enableAssetBundleResorceLoader;

        public BuiltinResourceLoader() { }

        public void addAssetBundle(AssetBundle bundle)
        {
            if (bundle != null && !bundles.Contains(bundle)) { bundles.Add(bundle); }
            enableAssetBundleResorceLoader = true;
        }

        // Asset-bundle paths are given as "Resources/..." (any case) and with either slash; the key drops both.
        public static string fixAssetBundleUri(string uri)
        {
            if (uri == null) { return null; }
            uri = uri.Replace('\\', '/');
            return uri.StartsWith("resources/", StringComparison.OrdinalIgnoreCase) ? uri.Substring("resources/".Length) : uri;
        }

        // Contexts are shared through the global cache; a SWF with no description gets a context without symbols.
        public virtual SwfAssetContext loadSWF(string swfUri)
        {
            var cache = MovieClipPlayer.getGlobalContextCache();
            SwfAssetContext ctx;
            if (cache.TryGetValue(swfUri, out ctx)) { return ctx; }
            ctx = new SwfAssetContext(swfUri, this);
            var asset = Resources.Load(fixAssetBundleUri(swfUri)) as TextAsset;
            if (asset != null) { readDescription(ctx, asset.text); }
            cache[swfUri] = ctx;
            return ctx;
        }

        public virtual Material getMaterial(MovieClipPlayer player, SwfAssetContext assetContext, DisplayObjectInfo dispInfo, BitmapAssetInfo bmpInfo)
        {
            return materialFor(assetContext, bmpInfo);
        }

        public virtual Material getCharMaterial(BitmapTextField txt, SwfAssetContext assetContext, BitmapFontAssetInfo fontInfo, BitmapFontCharInfo charInfo, BitmapAssetInfo bmpInfo)
        {
            return materialFor(assetContext, bmpInfo);
        }

        public virtual bool unloadSWF(string swfUri)
        {
            return MovieClipPlayer.getGlobalContextCache().Remove(swfUri);
        }

        // One material per texture, cached in the context's texture manager; null when the texture isn't there.
        private static Material materialFor(SwfAssetContext ctx, BitmapAssetInfo bmpInfo)
        {
            if (ctx == null || bmpInfo == null) { return null; }
            string key = fixAssetBundleUri(ctx.swfPrefix + bmpInfo.textureUri);
            Material m;
            if (ctx.textureManager.materials.TryGetValue(key, out m)) { return m; }
            Texture tex;
            if (!ctx.textureManager.textures.TryGetValue(key, out tex))
            {
                tex = Resources.Load(key) as Texture;
                if (tex == null) { return null; }
                ctx.textureManager.textures[key] = tex;
            }
            m = new Material(Shader.Find("Sprites/Default"));
            m.name = key;
            m.mainTexture = tex;
            ctx.textureManager.materials[key] = m;
            return m;
        }

        // {"symbols": {"Name": {"frames": n, "labels": {"label": frame}, "stops": [frame], "children": [{"name", "symbol" | "text", "x", "y", "width", "height", "scaleX", "scaleY", "rotation", "alpha"}]}}}
        private static void readDescription(SwfAssetContext ctx, string json)
        {
            JsonData root = JsonMapper.ToObject(json);
            if (!has(root, "symbols")) { return; }
            JsonData symbols = root["symbols"];
            foreach (string key in symbols.Keys)
            {
                JsonData s = symbols[key];
                var symbol = new SwfSymbol();
                if (has(s, "frames")) { symbol.frameCount = Math.Max(1, (int)num(s["frames"], 1)); }
                if (has(s, "labels"))
                {
                    foreach (string label in s["labels"].Keys) { symbol.labels[label] = (int)num(s["labels"][label], 1); }
                }
                if (has(s, "stops"))
                {
                    for (int i = 0; i < s["stops"].Count; i++) { symbol.stops.Add((int)num(s["stops"][i], 1)); }
                }
                if (has(s, "children"))
                {
                    JsonData list = s["children"];
                    for (int i = 0; i < list.Count; i++)
                    {
                        JsonData c = list[i];
                        symbol.children.Add(new DisplayObjectInfo
                        {
                            name = has(c, "name") ? (string)c["name"] : null,
                            symbolName = has(c, "symbol") ? (string)c["symbol"] : null,
                            text = has(c, "text") ? (string)c["text"] : null,
                            x = num(c, "x", 0f), y = num(c, "y", 0f),
                            width = num(c, "width", 0f), height = num(c, "height", 0f),
                            scaleX = num(c, "scaleX", 1f), scaleY = num(c, "scaleY", 1f),
                            rotation = num(c, "rotation", 0f), alpha = num(c, "alpha", 1f),
                        });
                    }
                }
                ctx.symbols[key] = symbol;
            }
        }

        private static bool has(JsonData d, string key)
        {
            return d != null && d.IsObject && ((IDictionary)d).Contains(key) && d[key] != null;
        }

        private static float num(JsonData d, string key, float fallback)
        {
            return has(d, key) ? num(d[key], fallback) : fallback;
        }

        private static float num(JsonData d, float fallback)
        {
            if (d.IsInt) { return (int)d; }
            if (d.IsLong) { return (long)d; }
            if (d.IsDouble) { return (float)(double)d; }
            return fallback;
        }
    }
}
