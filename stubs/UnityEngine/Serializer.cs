// Stand-in for what Unity's serializer does to a component's public fields: empty values where a
// component made in the editor would have them, and the deep copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Serializer
	{
		internal static void Fill(object target, int depth)
		{
			// Fill and CopyFields look only at public fields: unlike Unity, private fields marked
			// SerializeField are left alone, and public fields marked NonSerialized are still
			// filled and copied.
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue(target) != null || depth > 7)
				{
					continue;
				}
				if (t == typeof(string))
				{
					f.SetValue(target, string.Empty);
				}
				else if (t.IsArray)
				{
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				}
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					f.SetValue(target, Activator.CreateInstance(t));
				}
				else if (IsSerializable(t))
				{
					object value = Make(t);
					Fill(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				f.SetValue(to, Copy(f.GetValue(from), map));
			}
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null || value is Object)
			{
				return value != null && map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array from = (Array)value;
				Array to = Array.CreateInstance(t.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++)
				{
					to.SetValue(Copy(from.GetValue(i), map), i);
				}
				return to;
			}
			if (value is IList list && t.IsGenericType)
			{
				IList to = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
				{
					to.Add(Copy(item, map));
				}
				return to;
			}
			if (IsSerializable(t))
			{
				object to = Make(t);
				CopyFields(value, to, map);
				return to;
			}
			return value;
		}

		static bool IsSerializable(Type t)
		{
			return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Make(Type t)
		{
			return t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
