// Stand-in for the game engine's animator, navigation agent and audio (UnityEngine): written from what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state == name;
    }

    // Per layer a current state whose normalizedTime grows by 1 a second of scaled time.
    public class Animator : Behaviour, IStep
    {
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;

        class Layer { public string state = "", next; public float time, left, nextTime; }
        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();

        Layer At(int layer)
        {
            if (layer < 0) layer = 0;
            if (!layers.TryGetValue(layer, out Layer l)) layers[layer] = l = new Layer();
            return l;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer l = At(layerIndex);
            return new AnimatorStateInfo { state = l.state, normalizedTime = l.time };
        }

        public bool IsInTransition(int layerIndex) => At(layerIndex).next != null;

        // Switches at once; to the state it is in, its time goes on.
        public void Play(string stateName, int layer = -1)
        {
            Layer l = At(layer);
            l.next = null;
            if (l.state != stateName) { l.state = stateName; l.time = 0; }
        }

        public void CrossFade(string stateName, float transitionDuration) => CrossFade(stateName, transitionDuration, -1, 0);
        // The old state stays current for the transition's duration.
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTimeOffset = 0)
        {
            Layer l = At(layer);
            l.next = stateName;
            l.left = transitionDuration;
            l.nextTime = normalizedTimeOffset >= 0 && normalizedTimeOffset < 1 ? normalizedTimeOffset : 0;
        }

        void IStep.Step(float dt)
        {
            if (!isActiveAndEnabled) return;
            foreach (Layer l in layers.Values)
            {
                l.time += dt;
                if (l.next == null) continue;
                l.left -= dt;
                if (l.left > 0 || dt <= 0) continue;
                l.state = l.next; l.time = l.nextTime; l.next = null;
            }
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        // All ground is walkable: the source itself is the nearest point.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    // Moves its object straight toward the destination (height ignored), stops at stoppingDistance, turns toward its way.
    public class NavMeshAgent : Behaviour, IStep
    {
        public float speed = 3.5f, angularSpeed = 120, stoppingDistance, baseOffset;
        Vector3 target;
        bool hasPath;

        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }
        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }
        public bool isOnNavMesh => isActiveAndEnabled;
        public float remainingDistance => hasPath ? Flat(target - transform.position).magnitude : 0;

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
        internal override void Toggled(bool on) { if (!on) hasPath = false; }

        void IStep.Step(float dt)
        {
            if (!hasPath || !isActiveAndEnabled) return;
            Vector3 d = Flat(target - transform.position);
            float dist = d.magnitude, step = Mathf.Min(speed * dt, dist - stoppingDistance);
            if (step <= 0) return;
            transform.position += d / dist * step;
            // It turns toward its way at angularSpeed, as the engine's agent does.
            Vector3 e = transform.eulerAngles;
            float turn = Mathf.Clamp(Mathf.DeltaAngle(e.y, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg), -angularSpeed * dt, angularSpeed * dt);
            transform.rotation = Quaternion.Euler(e.x, e.y + turn, e.z);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; }
    }

    // Plays for the clip's length in real time (time scale does not slow sound).
    public class AudioSource : Behaviour, IStep
    {
        public AudioClip clip;
        float left;

        public bool isPlaying => left > 0;
        public void Play() { if (isActiveAndEnabled) left = clip != null ? clip.length : 0; }
        public void PlayOneShot(AudioClip clip) { if (isActiveAndEnabled && clip != null) left = Mathf.Max(left, clip.length); }

        void IStep.Step(float dt)
        {
            left = isActiveAndEnabled ? left - dt : 0;
        }
    }
}
