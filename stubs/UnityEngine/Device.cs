// Stand-in for the Unity engine (Screen, SystemInfo, Caching): the engine can't be had here; a fixed 1136x640 landscape device.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public sealed class Screen
    {
        static int s_width = 1136;
        static int s_height = 640;

        public static int width => s_width;
        public static int height => s_height;
        public static float dpi => 326f;
        public static bool fullScreen { get; set; } = true;
        /// <summary>
        /// Only stored here, so setting it neither rotates the screen nor swaps width and height,
        /// as Unity does on a device.
        /// </summary>
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static Resolution currentResolution => new Resolution { width = s_width, height = s_height, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };

        public static void SetResolution(int width, int height, bool fullscreen) => SetResolution(width, height, fullscreen, 0);
        /// <summary>
        /// preferredRefreshRate is ignored, and currentResolution always reports 60 Hz whatever was
        /// asked for.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            if (width > 0) s_width = width;
            if (height > 0) s_height = height;
            fullScreen = fullscreen;
        }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";

        // Stable per data folder: derived from the folder the host set for Application.persistentDataPath.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string basis = "engine-stand-in:" + (Application.persistentDataPath ?? "");
                using (var md5 = MD5.Create())
                {
                    byte[] h = md5.ComputeHash(Encoding.UTF8.GetBytes(basis));
                    var sb = new StringBuilder(32);
                    foreach (byte b in h) sb.Append(b.ToString("x2"));
                    return sb.ToString();
                }
            }
        }
        public static string deviceModel => "Engine Stand-in Device";
        public static string deviceName => "stand-in";
        public static DeviceType deviceType => DeviceType.Handheld;
        public static string operatingSystem => "Android OS 6.0.1 / API-23";
        public static int systemMemorySize => 2048;
        public static int graphicsMemorySize => 512;
        public static string graphicsDeviceName => "Stand-in GPU";
        public static string graphicsDeviceVendor => "Stand-in";
        public static int graphicsDeviceID => 0;
        public static int graphicsDeviceVendorID => 0;
        public static string graphicsDeviceVersion => "OpenGL ES 3.0 (stand-in)";
        public static int graphicsShaderLevel => 30;
        public static int graphicsPixelFillrate => -1;
        public static string processorType => "ARMv7 VFPv3 NEON";
        public static int processorCount => Environment.ProcessorCount;
        public static int processorFrequency => 0;
        public static int maxTextureSize => 4096;
        public static int supportedRenderTargetCount => 1;
        public static bool supportsShadows => false;
        public static bool supportsRenderTextures => true;
        public static bool supportsRenderToCubemap => true;
        public static bool supportsImageEffects => true;
        public static bool supportsStencil => true;
        public static bool supportsVertexPrograms => true;
        public static bool supportsComputeShaders => false;
        public static bool supportsInstancing => false;
        public static bool supportsSparseTextures => false;
        public static bool supportsAccelerometer => false;
        public static bool supportsGyroscope => false;
        public static bool supportsLocationService => false;
        public static bool supportsVibration => false;
        public static bool supports3DTextures => true;
        /// <summary>
        /// Both format checks answer true for every format, while Unity asks the graphics device.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) => true;
        public static bool SupportsTextureFormat(TextureFormat format) => true;
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public sealed class Caching
    {
        public static bool enabled { get; set; } = true;
        public static bool ready => true;
        public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;
        public static long spaceFree => maximumAvailableDiskSpace;
        public static long spaceOccupied => 0;
        public static int expirationDelay { get; set; } = 150 * 24 * 3600;
        public static bool compressionEnabled { get; set; } = true;
        /// <summary>
        /// Nothing is cached in this stub: CleanCache deletes nothing yet reports success,
        /// spaceOccupied stays 0 and IsVersionCached is always false. Unity manages a real
        /// AssetBundle cache.
        /// </summary>
        public static bool CleanCache() => true;
        public static bool IsVersionCached(string url, int version) => false;
    }
}
