// Stand-in for the Unity engine's audio, animation, physics, rendering and texture types, its
// attributes and enums: not the engine. Nothing is played, drawn or simulated; each keeps the
// state that the scripts set, so a run can show it.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>A disabled or inactive source does not play.</summary>
        public void Play() => isPlaying = isActiveAndEnabled;
        /// <summary>
        /// The delay is ignored and playback starts at once, while Unity waits the given seconds.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        /// <summary>The stand-in's own: the last trigger set.</summary>
        public string lastTrigger;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled = true;
        public Material material { get => _material ??= new Material { name = name }; set => _material = value; }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Collider : Component { }

    public class Collider2D : Component { }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool isKinematic;

        /// <summary>A kinematic body takes no force; a force acts for one physics step.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // Velocity changes at once, and a continuous force is scaled by Time.deltaTime. Unity
            // applies forces at the next physics step, over the fixed time step.
            if (!isKinematic) velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
        }

        public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier)
        {
            var away = transform.position - position;
            // Every body inside the radius gets the full force, and upwardsModifier is ignored.
            // Unity's explosion force falls off with distance, and the modifier adds lift.
            if (away.magnitude <= radius) AddForce(away.normalized * force);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;

        /// <summary>An impulse changes the velocity by force / mass.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // A kinematic body is pushed here too, while Unity's 2D physics ignores forces on
            // kinematic bodies.
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
        }
    }

    public class Texture : Object { }

    /// <summary>Keeps its size and RGBA pixels; PNG files are written and read for real.</summary>
    public class Texture2D : Texture
    {
        public int width { get; private set; }
        public int height { get; private set; }
        byte[] pixels;

        public Texture2D(int width, int height) { Resize(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { }

        void Resize(int w, int h) { width = w; height = h; pixels = new byte[w * h * 4]; }

        /// <summary>Reads the stand-in screen, which is blank: opaque black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                    pixels[(y * width + x) * 4 + 3] = 255;
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--) { raw.WriteByte(0); raw.Write(pixels, y * width * 4, width * 4); }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Takes the size and pixels of an 8-bit RGB or RGBA PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            int at = 8, channels = 4;
            var packed = new MemoryStream();
            while (at + 8 <= data.Length)
            {
                int length = ReadInt(data, at);
                string type = System.Text.Encoding.ASCII.GetString(data, at + 4, 4);
                if (type == "IHDR") { Resize(ReadInt(data, at + 8), ReadInt(data, at + 12)); channels = data[at + 17] == 2 ? 3 : 4; }
                if (type == "IDAT") packed.Write(data, at + 8, length);
                at += length + 12;
            }
            packed.Position = 0;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionMode.Decompress)) z.CopyTo(raw);
            var bytes = raw.ToArray();
            int stride = width * channels;
            var prev = new byte[stride];
            for (int y = 0; y < height; y++)
            {
                int filter = bytes[y * (stride + 1)];
                var line = new byte[stride];
                Array.Copy(bytes, y * (stride + 1) + 1, line, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? line[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    line[i] += (byte)(filter switch { 1 => a, 2 => b, 3 => (a + b) / 2, 4 => pa <= pb && pa <= pc ? a : pb <= pc ? b : c, _ => 0 });
                }
                for (int x = 0; x < width; x++)
                    for (int k = 0; k < 4; k++)
                        pixels[((height - 1 - y) * width + x) * 4 + k] = k < channels ? line[x * channels + k] : (byte)255;
                prev = line;
            }
            return true;
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static int ReadInt(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HideInInspector : Attribute { }

    public enum KeyCode { L }
    public enum TextAnchor { UpperLeft, MiddleCenter }
    public enum ForceMode { Force, Impulse }
    public enum ForceMode2D { Force, Impulse }
    public enum TextureFormat { RGB24 }
}
