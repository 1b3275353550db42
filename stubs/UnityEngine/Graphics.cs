// Stand-in for the Unity engine's textures, sprites, rendering and sound (UnityEngine). Texture2D
// holds real pixels; rendering and sound draw and play nothing.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; }
        public virtual int height { get; }
    }

    public class Texture2D : Texture
    {
        readonly int _width, _height;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            _width = width;
            _height = height;
            pixels = new Color[width * height];
        }

        public override int width => _width;
        public override int height => _height;

        /// <summary>Row by row from the bottom left.</summary>
        public Color[] GetPixels() => (Color[])pixels.Clone();

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length)
                throw new ArgumentException("SetPixels: " + colors.Length + " colours for " + pixels.Length + " pixels");
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>Coordinates wrap at the edges.</summary>
        public Color GetPixel(int x, int y) => pixels[Wrap(y, _height) * _width + Wrap(x, _width)];

        public void SetPixel(int x, int y, Color color) => pixels[Wrap(y, _height) * _width + Wrap(x, _width)] = color;

        static int Wrap(int v, int size) => ((v % size) + size) % size;

        /// <summary>
        /// Apply does nothing in this stub, unlike Unity, which uploads the pixels to the GPU;
        /// reads here see SetPixel changes at once.
        /// </summary>
        public void Apply() { }

        internal override Object Copy()
        {
            Texture2D t = (Texture2D)base.Copy();
            t.pixels = GetPixels();
            return t;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// Pivot and pixelsPerUnit are ignored in this stub, unlike Unity, which keeps them on the
        /// sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    /// <summary>Draws nothing.</summary>
    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
    }

    /// <summary>Draws nothing.</summary>
    public class Material : Object { }

    /// <summary>Draws nothing.</summary>
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat, int pass) { }
    }

    /// <summary>Draws nothing.</summary>
    public static class GL
    {
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing; isPlaying turns true once a clip is played.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true here after the clip would have ended, unlike Unity, which turns it
        /// false then.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }
}
