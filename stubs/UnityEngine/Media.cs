// Stand-in for UnityEngine's textures, renderers, colliders, camera, physics ray casts, animation,
// particles and audio (Unity 4). Nothing is drawn or heard: each keeps the state the game reads.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // A pixel outside the texture is ignored.
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
                pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }

        // There is no GPU here: the upload is only logged.
        public void Apply() { Debug.Log("Texture2D.Apply " + name); }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    // A box: centre at the transform's position, size its localScale.
    public class Collider : Component
    {
        public bool enabled = true;
    }

    // Looks along +z, one world unit a screen pixel, the 1024x768 screen's centre on the camera.
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Ray(new Vector3(at.x + position.x - 512, at.y + position.y - 384, at.z), new Vector3(0, 0, 1));
        }
    }

    public static class Physics
    {
        // The nearest enabled collider of an active object whose box the ray enters.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float nearest = float.MaxValue;
            foreach (GameObject o in Engine.objects)
            {
                Collider box = o.collider;
                float distance;
                if (box != null && box.enabled && o.activeInHierarchy && Enters(ray, o.transform, out distance) && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = ray.origin + ray.direction * distance;
                    hitInfo.collider = box;
                }
            }
            return nearest < float.MaxValue;
        }

        private static bool Enters(Ray ray, Transform box, out float entry)
        {
            entry = 0;
            float exit = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float min = box.position[axis] - box.localScale[axis] / 2, max = box.position[axis] + box.localScale[axis] / 2;
                float origin = ray.origin[axis], direction = ray.direction[axis];
                if (direction == 0)
                {
                    if (origin < min || origin > max)
                        return false;
                    continue;
                }
                float near = (min - origin) / direction, far = (max - origin) / direction;
                entry = Math.Max(entry, Math.Min(near, far));
                exit = Math.Min(exit, Math.Max(near, far));
            }
            return entry <= exit;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    // A silent clip of the given length in seconds.
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private float startedAt;
        public AudioClip clip;
        public bool loop;
        public float volume = 1, minDistance = 1, maxDistance = 500;

        // True from Play until Stop or Pause, or until a clip that does not loop has run out.
        public bool isPlaying
        {
            get { return playing && (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }
}
