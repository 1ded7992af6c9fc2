//  Stands in for the Unity engine: cameras, animators, particles, physics bodies, renderers, sound
//  and assets. Nothing is simulated; values are kept, and what would be heard is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        //  The active camera on an object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine._objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }
    }

    public class Canvas : Behaviour
    {
    }

    //  Keeps the state played last and every trigger set, in order.
    public class Animator : Behaviour
    {
        public string state;
        public List<string> triggers = new List<string>();

        /// <summary>
        /// Only the state name is stored; no animation runs, so no animation event ever calls back
        /// into scripts.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>
        /// Clear does nothing here, unlike Unity, which removes the live particles.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1f;
        public float angularVelocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture2D mainTexture;
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[Sound] " + clip.name);
        }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[Sound] " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
