// Plain stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform) and its player loop: lets the game's scripts run outside Unity. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string name_;
        internal bool destroyed_;

        /// <summary>
        /// A component's name is its object's name.
        /// </summary>
        public string name
        {
            get { return this is Component c && c.game_object_ != null ? c.game_object_.name : name_; }
            set
            {
                if (this is Component c && c.game_object_ != null)
                    c.game_object_.name = value;
                else
                    name_ = value;
            }
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed_;
        }

        /// <summary>
        /// As in the engine, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = !a, b_null = !b;
            if (a_null || b_null)
                return a_null && b_null;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            // Equals compares references only, so a destroyed object is not Equals to null here;
            // Unity's Equals treats a destroyed object as null, as its == does.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Clones the object with its children and its components' field values into the active scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Runtime.Clone(source);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!Runtime.building)
                Runtime.Wake_All(Runtime.Behaviours_Under(copy));
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here, whereas Unity defers Destroy to the end of
            // the current frame, so in Unity the object still tests as alive until then.
            Runtime.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Transform root = go.transform;
            while (root.parent_ != null)
                root = root.parent_;
            root.gameObject.persistent_ = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Runtime.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                T found = go.GetComponent<T>();
                if (found)
                    return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal int id_;
        internal GameObject game_object_;

        public GameObject gameObject { get { return game_object_; } }
        public Transform transform { get { return game_object_.transform; } }

        public T GetComponent<T>()
        {
            return game_object_.GetComponent<T>();
        }

        internal Component Copy_()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool stopped;
        internal int resume_frame;
        internal double resume_at;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken_, started_, enabled_called_;

        /// <summary>
        /// Calls the named method, public or private, after time seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Runtime.invokes.Add(new Runtime.Invocation { owner = this, method = methodName, due = Runtime.time_ + time, order = Runtime.next_id++ });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Runtime.Start_Routine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Runtime.Find_Method(GetType(), methodName);
            return Runtime.Start_Routine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Runtime.Stop_Routines(r => r.owner == this && r.method == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Runtime.Stop_Routines(r => r.owner == this && r.routine == routine);
        }

        public void StopAllCoroutines()
        {
            Runtime.Stop_Routines(r => r.owner == this);
        }
    }

    /// <summary>
    /// Position is kept relative to the parent's position; rotation is kept as Euler angles.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parent_;
        internal List<Transform> children_ = new List<Transform>();
        Vector3 local_position;

        /// <summary>
        /// Rotation is a plain world value here: a parent's rotation neither turns its children nor
        /// moves them. Unity's Transform composes both rotation and position through the hierarchy.
        /// </summary>
        public Quaternion rotation;

        public Vector3 position
        {
            get { return parent_ != null ? parent_.position + local_position : local_position; }
            set { local_position = parent_ != null ? value - parent_.position : value; }
        }

        public Transform parent
        {
            get { return parent_; }
            set { SetParent(value); }
        }

        public int childCount { get { return children_.Count; } }

        public Transform GetChild(int index)
        {
            return children_[index];
        }

        /// <summary>
        /// Keeps the world position.
        /// </summary>
        public void SetParent(Transform new_parent)
        {
            Vector3 world = position;
            if (parent_ != null)
                parent_.children_.Remove(this);
            parent_ = new_parent;
            if (new_parent != null)
                new_parent.children_.Add(this);
            position = world;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Vector3 e = rotation.eulerAngles;
            rotation = Quaternion.Euler(e.x + xAngle, e.y + yAngle, e.z + zAngle);
        }
    }

    public class GameObject : Object
    {
        internal bool active_self_ = true;
        internal bool persistent_;
        internal List<Component> components_ = new List<Component>();

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// A new object joins the active scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Runtime.objects.Add(this);
        }

        public bool activeSelf { get { return active_self_; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed_)
                    return false;
                for (Transform t = transform; t != null; t = t.parent_)
                {
                    if (!t.gameObject.active_self_)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Finds subclasses and interfaces too.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components_)
            {
                if (c is T found)
                    return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components_)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components_)
            {
                if (c is T t)
                    found.Add(t);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Outside a scene build, an active object's new script gets Awake and OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (component is MonoBehaviour mb && !Runtime.building)
                Runtime.Wake(mb);
            return component;
        }

        internal void Attach(Component component)
        {
            component.game_object_ = this;
            component.id_ = Runtime.next_id++;
            components_.Add(component);
            if (component is MonoBehaviour mb)
                Runtime.behaviours.Add(mb);
        }

        /// <summary>
        /// Calls Awake the first time a script becomes active, and OnEnable or OnDisable on each
        /// change of activeInHierarchy; a deactivated script's coroutines stop.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active_self_ == value)
                return;
            List<MonoBehaviour> under = Runtime.Behaviours_Under(this);
            bool[] was = new bool[under.Count];
            for (int i = 0; i < under.Count; i++)
                was[i] = under[i].gameObject.activeInHierarchy;
            active_self_ = value;
            if (Runtime.building)
                return;
            for (int i = 0; i < under.Count; i++)
            {
                MonoBehaviour mb = under[i];
                if (!mb)
                    continue;
                bool now = mb.gameObject.activeInHierarchy;
                if (now && !was[i])
                    Runtime.Wake(mb);
                else if (!now && was[i])
                    Runtime.Disable(mb);
            }
        }

        /// <summary>
        /// Only a whole object name matches here, whereas Unity's Find also accepts a path of names
        /// separated by '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Runtime.objects)
            {
                if (go.name == name && go.activeInHierarchy)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// Here a tag that no object carries gives null. Unity throws when the tag is not defined
        /// in the project and gives null only for a defined tag that has no active object.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Runtime.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }

    /// <summary>
    /// The player loop: object lists, scene loading, Start and Update, Invoke and coroutines.
    /// </summary>
    internal static class Runtime
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal int order;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static bool building;
        internal static int next_id;
        internal static int frame_count;
        internal static double time_;
        internal static float time_scale = 1f;
        internal static KeyCode key_down;
        internal static int pending_scene = -1;
        internal static bool quit_called;
        internal static SortedDictionary<int, KeyValuePair<string, Action>> scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
        internal static SceneManagement.Scene active_scene;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find_Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a script's method by name; an exception is logged, as the engine does, and play goes on.
        /// </summary>
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo method = Find_Method(mb.GetType(), name);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Log_Exception(e.InnerException);
                return null;
            }
        }

        internal static void Log_Exception(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? string.Empty).Split('\n')[0].Trim());
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb || !mb.gameObject.activeInHierarchy)
                return;
            if (!mb.awoken_)
            {
                mb.awoken_ = true;
                Call(mb, "Awake");
            }
            if (mb && mb.gameObject.activeInHierarchy && !mb.enabled_called_)
            {
                mb.enabled_called_ = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Wake_All(List<MonoBehaviour> list)
        {
            foreach (MonoBehaviour mb in list)
                Wake(mb);
        }

        internal static void Disable(MonoBehaviour mb)
        {
            Stop_Routines(r => r.owner == mb);
            if (mb.enabled_called_)
            {
                mb.enabled_called_ = false;
                Call(mb, "OnDisable");
            }
        }

        internal static List<MonoBehaviour> Behaviours_Under(GameObject root)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            Collect(root.transform, found);
            found.Sort((a, b) => a.id_.CompareTo(b.id_));
            return found;
        }

        static void Collect(Transform t, List<MonoBehaviour> found)
        {
            foreach (Component c in t.gameObject.components_)
            {
                if (c is MonoBehaviour mb)
                    found.Add(mb);
            }
            foreach (Transform child in t.children_)
                Collect(child, found);
        }

        internal static void Destroy(Object obj)
        {
            if (!obj)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children_.ToArray())
                    Destroy(child.gameObject);
                foreach (Component c in go.components_.ToArray())
                    Destroy(c);
                if (go.transform.parent_ != null)
                    go.transform.parent_.children_.Remove(go.transform);
                objects.Remove(go);
                go.transform.destroyed_ = true;
            }
            else if (obj is MonoBehaviour mb)
            {
                // A destroyed script gets OnDisable here but never OnDestroy, unlike Unity, which
                // follows OnDisable with OnDestroy for a script that was awoken.
                Disable(mb);
                invokes.RemoveAll(i => i.owner == mb);
                behaviours.Remove(mb);
                mb.gameObject.components_.Remove(mb);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components_.Remove(c);
            }
            // A Transform passed on its own is still marked destroyed here, so its object's
            // transform then tests as null; Unity refuses to destroy a Transform and logs an error
            // instead.
            obj.destroyed_ = true;
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy_Tree(original, null, map);
            foreach (Object made in map.Values)
            {
                if (made is Component c && !(c is Transform))
                    Remap(c, map);
            }
            return copy;
        }

        static GameObject Copy_Tree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.tag = source.tag;
            copy.active_self_ = source.active_self_;
            copy.transform.SetParent(parent);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components_)
            {
                if (c is Transform)
                    continue;
                // MemberwiseClone copies every field, including private and unserialized ones, and
                // leaves lists and other references that are not Objects shared with the original.
                // Unity's Instantiate copies only serialized fields and gives the copy its own
                // lists and arrays.
                Component made = c.Copy_();
                if (made is MonoBehaviour mb)
                    mb.awoken_ = mb.started_ = mb.enabled_called_ = false;
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children_)
                Copy_Tree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Points a copied component's references to the original's own objects at their copies.
        /// </summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    Object mapped;
                    if (value is Object o && map.TryGetValue(o, out mapped))
                        f.SetValue(c, mapped);
                    else if (value is Object[] array)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array[i] != null && map.TryGetValue(array[i], out mapped))
                                copy.SetValue(mapped, i);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal static Coroutine Start_Routine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine r = new Coroutine { owner = owner, routine = routine, method = method };
            routines.Add(r);
            Advance(r);
            return r;
        }

        internal static void Stop_Routines(Predicate<Coroutine> match)
        {
            foreach (Coroutine r in routines)
            {
                if (match(r))
                    r.stopped = true;
            }
            routines.RemoveAll(match);
        }

        static void Advance(Coroutine r)
        {
            bool more;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Log_Exception(e);
                more = false;
            }
            if (!more || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            // Only WaitForSeconds waits on time here; any other yielded value, such as a nested
            // IEnumerator, a Coroutine or WaitForEndOfFrame, just resumes on the next frame. Unity
            // runs a yielded IEnumerator as a nested coroutine and waits for it to finish.
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            r.resume_frame = frame_count + 1;
            r.resume_at = wait != null ? time_ + wait.seconds : 0;
        }

        /// <summary>
        /// One frame: Start for new scripts, Update, due Invokes, due coroutines, then a pending scene load.
        /// </summary>
        internal static void Step(KeyCode key, float frame_time)
        {
            frame_count++;
            // Every frame lasts exactly frame_time here, whereas Unity's frames vary in length;
            // scaled time advances by frame_time times time_scale, so a time_scale of 0 stops
            // Invoke and WaitForSeconds.
            Time.unscaledDeltaTime = frame_time;
            Time.deltaTime = frame_time * time_scale;
            time_ += Time.deltaTime;
            key_down = key;
            MonoBehaviour[] now = behaviours.ToArray();
            foreach (MonoBehaviour mb in now)
            {
                if (mb && mb.awoken_ && !mb.started_ && mb.gameObject.activeInHierarchy)
                {
                    mb.started_ = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in now)
            {
                if (mb && mb.started_ && mb.gameObject.activeInHierarchy)
                    Call(mb, "Update");
            }
            List<Invocation> due = invokes.FindAll(i => i.due <= time_ + 1e-6);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (Invocation i in due)
            {
                if (invokes.Remove(i) && i.owner)
                    Call(i.owner, i.method);
            }
            foreach (Coroutine r in routines.ToArray())
            {
                if (!r.stopped && frame_count >= r.resume_frame && time_ + 1e-6 >= r.resume_at)
                    Advance(r);
            }
            key_down = KeyCode.None;
            if (pending_scene >= 0)
            {
                int index = pending_scene;
                pending_scene = -1;
                Load_Scene(index);
            }
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene whole, then runs
        /// Awake and OnEnable for its active scripts in the order of creation.
        /// </summary>
        internal static void Load_Scene(int index)
        {
            KeyValuePair<string, Action> scene;
            if (!scenes.TryGetValue(index, out scene))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not in the build.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go && go.transform.parent_ == null && !go.persistent_)
                    Destroy(go);
            }
            active_scene = new SceneManagement.Scene(scene.Key, index);
            int first = next_id;
            building = true;
            try
            {
                scene.Value();
            }
            finally
            {
                building = false;
            }
            Wake_All(behaviours.FindAll(mb => mb.id_ >= first));
        }

        internal static int Index_Of(string scene_name)
        {
            foreach (KeyValuePair<int, KeyValuePair<string, Action>> entry in scenes)
            {
                if (entry.Value.Key == scene_name)
                    return entry.Key;
            }
            return -1;
        }
    }
}
