// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform, written from what the game scripts call. Objects live in Engine's one scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Copies a GameObject, or the GameObject of a component, with its components and children.
		/// References inside the copied hierarchy are pointed at the copies, as Unity does.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only fields that hold a single Object are pointed at the copies here. Unity also
			// remaps references held in serialized arrays and lists, which this stub leaves
			// pointing at the originals.
			foreach (Component component in copies.Values.OfType<Component>())
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						if (field.GetValue(component) is Object target && copies.TryGetValue(target, out Object replacement))
							field.SetValue(component, replacement);
			Engine.Log("spawned " + copy.name);
			return (T)copies[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				clone.Copied();
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, copies);
			return copy;
		}

		/// <summary>Destroys the object at the end of the frame in which t seconds of scaled time have passed.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!(obj is null))
				Engine.DestroyLater(obj, t);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity's Object.ToString appends the type in parentheses after the name; this stub
		/// returns the bare name.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public string tag { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value != active)
				Engine.Log((value ? "shown " : "hidden ") + name);
			active = value;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>Called on a component's copy made by Instantiate, to copy what it must not share.</summary>
		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled in this stub only stores the flag, unlike Unity, which calls OnEnable or
		/// OnDisable when it changes on an active object.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the named method after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, null, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, null, time, repeatRate); }

		/// <summary>Runs the routine up to its first yield now, and on from there as each yield allows.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored in this stub; in Unity, adding a component that carries
		/// this attribute also adds the required component.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform()
		{
			localRotation = Quaternion.identity;
			localScale = Vector3.one;
		}

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; }

		/// <summary>Setting the parent keeps the world position and rotation, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Unity's parent setter also adjusts localScale to keep the world scale, but this stub
			// keeps only position and rotation and leaves localScale as it was.
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position), scale = lossyScale;
			return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

		/// <summary>Turns about the object's own axes, by degrees.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}
}
