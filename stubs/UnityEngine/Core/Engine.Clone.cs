// Part of the engine stand-in, not an engine class: Instantiate's copy of a hierarchy, field by field as the
// engine's serialization copies them (public fields; references into the copied hierarchy
// point at the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	public static partial class Engine
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
				return CloneAsset(original);
			GameObject source = go ?? comp.gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = null;
			deferWake++;
			try
			{
				copy = CopyObjects(source, null, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
				if (position.HasValue)
					copy.transform.position = position.Value;
				if (rotation.HasValue)
					copy.transform.rotation = rotation.Value;
			}
			finally
			{
				deferWake--;
			}
			if (deferWake == 0 && copy.live)
				foreach (Transform t in copy.transform.Subtree())
					if (t.gameObject.live)
						Activate(t.gameObject);
			return go != null ? (Object)copy : (Object)map[comp];
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeFlag = source.activeFlag;
			Transform ts = copy.transform;
			if (parent != null)
			{
				roots.Remove(copy);
				ts.parentTs = parent;
				parent.children.Add(ts);
			}
			// The clone becomes a root that takes the original's local position, rotation and
			// scale as its world ones. A child original therefore lands elsewhere than in Unity,
			// which keeps the original's world placement.
			ts.localPos = source.transform.localPos;
			ts.localRot = source.transform.localRot;
			ts.localScl = source.transform.localScl;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CopyObjects(child.gameObject, ts, map);
			return copy;
		}

		static Object CloneAsset(Object original)
		{
			// Asset copies skip the constructor and duplicate only arrays and generic lists; every
			// other field, nested objects included, is shared with the original, unlike Unity,
			// whose copy goes through serialization.
			var copy = (Object)FormatterServices.GetUninitializedObject(original.GetType());
			for (Type t = original.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					object v = f.GetValue(original);
					if (v is Array)
						v = ((Array)v).Clone();
					else if (v is IList && v.GetType().IsGenericType)
						v = Activator.CreateInstance(v.GetType(), v);
					f.SetValue(copy, v);
				}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Engine parts copy all their own state; scripts copy what the engine serializes.
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == engineAssembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
						continue;
					// Private script fields are never copied here, even ones Unity serializes
					// because they carry SerializeField.
					if (!engineType && !f.IsPublic)
						continue;
					if (!engineType && !Serializable(f.FieldType))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, engineType));
				}
			}
		}

		static bool Serializable(Type type)
		{
			if (type.IsArray)
				return type.GetArrayRank() == 1 && SerializableElement(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return SerializableElement(type.GetGenericArguments()[0]);
			return SerializableElement(type);
		}

		static bool SerializableElement(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.Assembly == engineAssembly && type.IsValueType)
				return true;
			return type.IsSerializable && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type)
				&& !type.IsGenericType && !typeof(IEnumerable).IsAssignableFrom(type) && type.Namespace != "System";
		}

		static object CopyValue(object value, Type type, Dictionary<object, object> map, bool engineType)
		{
			if (value == null)
			{
				if (engineType)
					return null;
				if (type.IsArray)
					return Array.CreateInstance(type.GetElementType(), 0);
				if (type.IsGenericType || (!typeof(Object).IsAssignableFrom(type) && type.IsClass && type != typeof(string)))
					return Activator.CreateInstance(type, true);
				return null;
			}
			Object obj = value as Object;
			if (obj != null)
			{
				object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Type element = type.IsArray ? type.GetElementType() : value.GetType().GetElementType();
				Array copy = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), element, map, engineType), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				Type element = value.GetType().GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, element, map, engineType));
				return copy;
			}
			if (!engineType && value.GetType().IsClass && value.GetType() != typeof(string))
			{
				object copy = FormatterServices.GetUninitializedObject(value.GetType());
				CopySerializable(value, copy, map);
				return copy;
			}
			return value;
		}

		static void CopySerializable(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsNotSerialized || f.IsLiteral)
						continue;
					bool kept = f.IsPublic && Serializable(f.FieldType);
					f.SetValue(to, kept ? CopyValue(f.GetValue(from), f.FieldType, map, false) : f.GetValue(from));
				}
		}
	}
}
