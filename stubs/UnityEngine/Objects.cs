// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// RectTransform), not a rebuild of the engine: the members the game's scripts call, on plain .NET.
// Every GameObject carries a RectTransform; SetParent keeps the local position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal virtual bool IsDestroyed
        {
            get { return destroyed; }
        }

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.IsDestroyed;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (type.IsInstanceOfType(component))
                        {
                            return component;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Clones the whole hierarchy with its components. Fields that point inside the original
        /// point at their clones in the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            // The root copy keeps the original's name; Unity's Instantiate adds "(Clone)" to it.
            GameObject copy = source.CloneTree(null, clones);
            foreach (Object clone in clones.Values)
            {
                for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(clone) as Object;
                        Object cloned;
                        if (value != null && clones.TryGetValue(value, out cloned))
                        {
                            field.SetValue(clone, cloned);
                        }
                    }
                }
            }
            Engine.Awake(copy);
            return (T)clones[original];
        }

        internal virtual Object Clone()
        {
            // MemberwiseClone copies every field, private ones too, and the copy shares any list a
            // field holds; Unity's Instantiate copies only serialized fields and gives the copy
            // its own lists.
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private RectTransform rectTransform;
        public string tag;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            activeSelf = true;
            rectTransform = new RectTransform();
            rectTransform.gameObject = this;
            components.Add(rectTransform);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return rectTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (rectTransform.parent == null || rectTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is sent; Unity also sends OnEnable or OnDisable when the active state
            // changes.
            Engine.Awake(this);
        }

        /// <summary>
        /// Null public List and array fields get an empty one, as Unity's serializer gives a scene's
        /// objects. Awake runs at once when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            foreach (FieldInfo field in typeof(T).GetFields())
            {
                if (field.GetValue(component) == null && (field.FieldType.IsArray || typeof(IList).IsAssignableFrom(field.FieldType)))
                {
                    field.SetValue(component, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
                }
            }
            components.Add(component);
            Engine.Awake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Inactive children are searched too; Unity's default skips objects that are not active.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < rectTransform.children.Count; i++)
            {
                found = rectTransform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> clones)
        {
            GameObject copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.tag = tag;
            copy.rectTransform.localPosition = rectTransform.localPosition;
            copy.rectTransform.localScale = rectTransform.localScale;
            copy.rectTransform.sizeDelta = rectTransform.sizeDelta;
            copy.transform.SetParent(parent);
            clones[this] = copy;
            clones[rectTransform] = copy.rectTransform;
            foreach (Component component in components)
            {
                if (component != rectTransform)
                {
                    Object clone = component.Clone();
                    clones[component] = clone;
                    copy.components.Add((Component)clone);
                }
            }
            foreach (Transform child in rectTransform.children)
            {
                child.gameObject.CloneTree(copy.transform, clones);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool IsDestroyed
        {
            get { return gameObject == null || gameObject.IsDestroyed; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position only adds up the local positions; Unity also applies the parents'
            // rotation and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Unity's one-argument SetParent keeps the world position instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        public void SetAsLastSibling()
        {
            SetParent(parent);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect
        {
            // sizeDelta counts as the full size here; in Unity that holds only when the anchors
            // meet at one point, and the rect's corner follows the pivot.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// Bottom-left, top-left, top-right, bottom-right, around the position (centre pivot).
        /// </summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            Vector3 p = position;
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            corners[0] = new Vector3(p.x - w, p.y - h, p.z);
            corners[1] = new Vector3(p.x - w, p.y + h, p.z);
            corners[2] = new Vector3(p.x + w, p.y + h, p.z);
            corners[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }
}
