using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The placeholder scene: blank objects with the names, components and inspector values
    /// that the game's scripts look up or carry. There is no art; prefabs are blank too.
    /// Everything is built inactive and then switched on root by root, the scene script first,
    /// as Unity loads a scene.
    /// </summary>
    public static partial class Scene
    {
        static readonly List<GameObject> roots = new List<GameObject>();

        public static void Build()
        {
            roots.Clear();
            BuildObjects();
            foreach (GameObject root in roots.ToList())
                root.SetActive(true);
        }

        /// <summary>
        /// An object under parent, or a new root (switched on at the end of Build).
        /// </summary>
        static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
        {
            var o = new GameObject(name);
            if (parent == null)
            {
                o.SetActive(false);
                roots.Add(o);
            }
            else
            {
                o.transform.parent = parent.transform;
            }
            o.transform.localPosition = new Vector3(x, y, z);
            return o;
        }

        /// <summary>
        /// A component with its inspector values set before its Awake runs.
        /// </summary>
        static T Add<T>(GameObject o, Action<T> inspector = null) where T : Component
        {
            T component = o.AddComponent<T>();
            if (inspector != null)
                inspector(component);
            return component;
        }

        static UIPanel Panel(string name, GameObject parent, float x = 0, float y = 0)
        {
            return Add<UIPanel>(Obj(name, parent, x, y));
        }

        static UILabel Label(string name, GameObject parent, string text = "")
        {
            return Add<UILabel>(Obj(name, parent), l => l.text = text);
        }

        static UISprite Sprite(string name, GameObject parent)
        {
            return Add<UISprite>(Obj(name, parent));
        }

        static AudioClip Clip(string name)
        {
            return new AudioClip { name = name, length = 1 };
        }

        /// <summary>
        /// An object kept out of the scene, for Instantiate to copy. Its scripts stay asleep
        /// while it is built; the copies wake up.
        /// </summary>
        static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            var o = new GameObject(name);
            o.SetActive(false);
            if (build != null)
                build(o);
            Engine.MakePrefab(o);
            o.SetActive(true);
            return o;
        }

        public static IEnumerable<Camera> Cameras()
        {
            return Active<Camera>().Where(c => c.enabled).OrderBy(c => c.tag == "MainCamera" ? 0 : 1);
        }

        public static IEnumerable<T> Active<T>() where T : Component
        {
            return Engine.SceneObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());
        }

        /// <summary>
        /// Out of view once the object or a parent has been moved up to y 1600, as the game hides
        /// its panels.
        /// </summary>
        public static bool OnScreen(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.localPosition.y >= 1600)
                    return false;
            return true;
        }

        public static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
    }
}
