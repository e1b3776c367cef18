// Stand-in for the game engine's core objects (UnityEngine): written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value ?? ""; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);
        /// <summary>
        /// Destruction happens at once in this stub. OnDisable and OnDestroy run inside the call,
        /// and the object tests as null right after it. Unity instead delays destruction to the end
        /// of the current frame, so later code in that frame still sees the object alive.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj, true);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            // The stub keeps the topmost root of the object's hierarchy even when given a child.
            // Unity honours only root objects and components on root objects; for a child it logs
            // a warning and keeps nothing.
            if (g) g.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T t in FindObjectsOfType<T>()) return t;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        // Prefabs are always left out.
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (!(includeInactive ? !g.destroyed && !g.transform.root.gameObject.asset : g.Live)) continue;
                if (g is T tg) found.Add(tg);
                foreach (Component c in g.components) if (c is T tc && !c.destroyed) found.Add(tc);
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool self = true, asset, keep;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            Engine.Attach(this, tr);
            Engine.objects.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.par == null || tr.par.gameObject.activeInHierarchy);

        // Active in the hierarchy, not destroyed, not part of a prefab asset.
        internal bool Live
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tr; ; t = t.par)
                {
                    if (!t.gameObject.self) return false;
                    if (t.par == null) return !t.gameObject.asset;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (self == value || destroyed) return;
            self = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            if (type == typeof(RectTransform)) return tr as RectTransform ?? Engine.MakeRect(this);
            // UI graphics live on a RectTransform.
            if (typeof(UI.Graphic).IsAssignableFrom(type) && !(tr is RectTransform)) Engine.MakeRect(this);
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, c);
            Engine.SyncComp(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }

        public static GameObject Find(string name)
        {
            // Only the whole name is compared here. Unity treats a name containing '/' as a path
            // through the hierarchy, which this stub instead compares as a plain name.
            foreach (GameObject g in Engine.objects) if (g.name == name && g.Live) return g;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnabled, started, dying;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
        internal virtual bool WantsEnabled => true;
    }

    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled
        {
            get => en;
            set
            {
                if (en == value) return;
                en = value;
                Toggled(value);
                Engine.SyncComp(this);
            }
        }
        public bool isActiveAndEnabled => en && go != null && go.Live;
        internal override bool WantsEnabled => en;
        internal virtual void Toggled(bool on) { }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform par;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        internal Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);

        public Vector3 position
        {
            get => par == null ? lp : par.PointToWorld(lp);
            set => lp = par == null ? value : par.PointToLocal(value);
        }
        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        // Children's positions use the component-wise lossy scale.
        internal Vector3 PointToWorld(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        internal Vector3 PointToLocal(Vector3 p)
        {
            Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }

        // Setting it keeps the world pose.
        public Transform parent
        {
            get => par;
            set
            {
                if (par == value) return;
                for (Transform t = value; t != null; t = t.par) if (t == this) return;
                Vector3 p = position, s = lossyScale; Quaternion r = rotation;
                par?.children.Remove(this);
                par = value;
                par?.children.Add(this);
                position = p; rotation = r;
                Vector3 ps = par == null ? Vector3.one : par.lossyScale;
                ls = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
                Engine.SyncTree(gameObject);
            }
        }
        internal Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
        // In local axes.
        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);
    }

    // The rect's size is the sizeDelta the scene sets.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute { }
}
