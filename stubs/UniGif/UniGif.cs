// Stand-in for the UniGif plug-in, written from GifImage's calls: decodes every GIF frame with
// its delay through StbImageSharp and reads the loop count from the file's NETSCAPE2.0 block.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using UnityEngine;

public static class UniGif
{
    public class GifTexture
    {
        public Texture2D m_texture2d;
        public float m_delaySec;
        public GifTexture(Texture2D texture2d, float delaySec) { m_texture2d = texture2d; m_delaySec = delaySec; }
    }

    /// <summary>Calls back with the frames, loop count (0: forever; 1 when the file sets none), width and height, or a null list when the bytes are not a GIF.</summary>
    public static IEnumerator GetTextureListCoroutine(byte[] bytes, Action<List<GifTexture>, int, int, int> callback,
        FilterMode filterMode = FilterMode.Bilinear, TextureWrapMode wrapMode = TextureWrapMode.Clamp, bool debugLog = false)
    {
        List<GifTexture> list = null;
        int width = 0, height = 0;
        if (bytes != null && bytes.Length > 6 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F')
        {
            try
            {
                list = new List<GifTexture>();
                foreach (var frame in ImageResult.AnimatedGifFramesFromStream(new MemoryStream(bytes), ColorComponents.RedGreenBlueAlpha))
                {
                    width = frame.Width; height = frame.Height;
                    var tex = new Texture2D(frame.Width, frame.Height, (byte[])frame.Data.Clone()) { filterMode = filterMode, wrapMode = wrapMode };
                    list.Add(new GifTexture(tex, frame.DelayInMs / 1000f));
                }
                if (list.Count == 0) list = null;
            }
            catch (Exception e)
            {
                if (debugLog) Debug.LogWarning("UniGif: " + e.Message);
                list = null;
            }
        }
        yield return null;
        callback(list, list == null ? 0 : LoopCount(bytes), width, height);
    }

    static int LoopCount(byte[] bytes)
    {
        var tag = System.Text.Encoding.ASCII.GetBytes("NETSCAPE2.0");
        for (int i = 0; i + tag.Length + 4 < bytes.Length; i++)
        {
            int j = 0;
            while (j < tag.Length && bytes[i + j] == tag[j]) j++;
            if (j == tag.Length && bytes[i + j] == 3 && bytes[i + j + 1] == 1)
                return bytes[i + j + 2] | (bytes[i + j + 3] << 8);
        }
        return 1;
    }
}
