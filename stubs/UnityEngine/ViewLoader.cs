// Stand-in for Unity's prefab and asset deserialisation (UnityEngine.dll): builds views (JSON prefabs) and .asset files.
//
// A view: {"name": "...", "active": false, "components": ["Type", ...], "fields": {"field": value}, "children": [view, ...]}.
// Every object of a view gets a RectTransform. Component types are found by full name, then by simple name, in all loaded assemblies.
// A field name is looked up on the object's components in order (the RectTransform first, then the "components" list):
// the first one with a public or [SerializeField] field of that name (base classes included) or, for the engine's own
// components, a settable property (Text.text, Graphic.color, RectTransform.sizeDelta...). Write "Type.field" to pick
// the component whose type (or a base type) has that simple name.
// A value: a number, string or bool (enums by name or number; an asset type such as Sprite from a string is Resources.Load of it);
// [x, y(, z(, w))] numbers for Vector2/3/4, Quaternion (Euler angles or x,y,z,w), Color (r,g,b(,a)), Rect; "#RRGGBB(AA)" for a Color;
// a nested view (a new child object; the field gets its GameObject, Transform or the component of the field's type, added when missing);
// {"ref": "child/path"} (an object of this view, the path taken from the view's root; "" is the root);
// {"prefab": "resource path"} (a loaded prefab or asset, not placed in the scene); for an event (a Button's onClick, a Toggle's
// onValueChanged, an InputField's m_OnEndEdit...), its persistent calls: [{"target": {"ref": "path"}, "method": "Name", "argument": 1}];
// an object of field values for a [Serializable] class
// or struct, or for an engine asset written in place (an Animator's m_Controller with its m_AnimationClips); or an array of these for arrays and List<T>.
// After building, each public or [SerializeField] field declared in the game's types whose type is GameObject, Transform or an engine
// component and that is still null gets a blank child named after the field carrying that component (see FillBlanks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine.StandIn
{
	internal static class ViewLoader
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly JsonDocumentOptions Options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		sealed class Context
		{
			public string File;
			public GameObject Root;
			public readonly List<Action> Assign = new List<Action>();
		}

		internal static GameObject LoadPrefab(string file, string name)
		{
			Context ctx = new Context { File = file };
			using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(file), Options))
			{
				ctx.Root = Build(doc.RootElement, null, ctx, name);
				foreach (Action a in ctx.Assign) a();
			}
			FillBlanks(ctx.Root);
			return ctx.Root;
		}

		internal static ScriptableObject LoadAsset(string file, Type type, string name)
		{
			ScriptableObject so = ScriptableObject.Create(type);
			so.name = name;
			Context ctx = new Context { File = file };
			using (JsonDocument doc = JsonDocument.Parse(System.IO.File.ReadAllText(file), Options))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					MemberInfo m = FindMember(type, p.Name);
					if (m == null) { Warn(ctx, "no field " + p.Name + " on " + type.Name); continue; }
					Func<Type, object> value = Prepare(p.Value, MemberType(m), null, ctx);
					Set(so, m, value(MemberType(m)), ctx);
				}
			}
			ScriptableObject.Created(so);
			return so;
		}

		static GameObject Build(JsonElement e, Transform parent, Context ctx, string fallbackName)
		{
			JsonElement v;
			string name = e.TryGetProperty("name", out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : fallbackName;
			GameObject go = new GameObject(name, false, typeof(RectTransform));
			if ((object)parent != null)
			{
				go.transform._parent = parent;
				parent._children.Add(go.transform);
			}
			if (e.TryGetProperty("active", out v) && v.ValueKind == JsonValueKind.False) go._activeSelf = false;
			if (e.TryGetProperty("components", out v))
			{
				List<Component> auto = new List<Component>();
				foreach (JsonElement c in v.EnumerateArray())
				{
					Type t = TypeFinder.Find(c.GetString(), typeof(Component));
					if (t == null || t.IsAbstract) Warn(ctx, "unknown component " + c.GetString());
					else if (!typeof(Transform).IsAssignableFrom(t)) AddQuiet(go, t, auto);
				}
			}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, go.transform, ctx, "GameObject");
			if (e.TryGetProperty("fields", out v))
			{
				foreach (JsonProperty p in v.EnumerateObject())
				{
					Component target;
					MemberInfo m = FindMember(go, p.Name, out target);
					if (m == null) { Warn(ctx, "no field " + p.Name + " on " + name); continue; }
					Type mt = MemberType(m);
					Func<Type, object> value = Prepare(p.Value, mt, go, ctx);
					string field = p.Name;
					ctx.Assign.Add(() => Set(target, m, value(mt), ctx));
				}
			}
			return go;
		}

		// required components added on the way are kept in auto (a later listed one of the same type is then that one)
		static Component AddQuiet(GameObject go, Type t, List<Component> auto = null)
		{
			Component made = auto?.FirstOrDefault(x => x.GetType() == t);
			if (made != null)
			{
				auto.Remove(made);
				return made;
			}
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && go.GetComponent(rt) == null && !rt.IsAbstract && !typeof(Transform).IsAssignableFrom(rt))
						auto?.Add(AddQuiet(go, rt, auto));
			Component c = (Component)Activator.CreateInstance(t, true);
			c._gameObject = go;
			go._components.Add(c);
			return c;
		}

		static MemberInfo FindMember(GameObject go, string name, out Component target)
		{
			string typeName = null;
			int dot = name.IndexOf('.');
			if (dot > 0)
			{
				typeName = name.Substring(0, dot);
				name = name.Substring(dot + 1);
			}
			foreach (Component c in go._components)
			{
				if (typeName != null && !TypeNames(c.GetType()).Contains(typeName)) continue;
				MemberInfo m = FindMember(c.GetType(), name);
				if (m != null) { target = c; return m; }
			}
			target = null;
			return null;
		}

		static IEnumerable<string> TypeNames(Type t)
		{
			for (; t != null; t = t.BaseType) yield return t.Name;
		}

		// public or [SerializeField] fields (base classes too); settable properties of the engine's own types
		static MemberInfo FindMember(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Declared);
				if (f != null && !f.IsStatic && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || Cloner.IsEngineType(t))) return f;
			}
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, Declared | BindingFlags.Public);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0 && (Cloner.IsEngineType(t) || p.GetSetMethod() != null)) return p;
			}
			return null;
		}

		static Type MemberType(MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }

		static void Set(object target, MemberInfo m, object value, Context ctx)
		{
			try
			{
				if (m is FieldInfo f) f.SetValue(target, value);
				else ((PropertyInfo)m).SetValue(target, value);
			}
			catch (Exception ex)
			{
				Warn(ctx, "field " + m.Name + ": " + (ex.InnerException ?? ex).Message);
			}
		}

		static void Warn(Context ctx, string message) { Debug.LogWarning("View " + Path.GetFileName(ctx.File) + ": " + message); }

		static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		static bool IsSceneType(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

		// Turns a JSON value into a maker of the field's value; nested views are built now (as children of owner), references resolved later.
		static Func<Type, object> Prepare(JsonElement v, Type expected, GameObject owner, Context ctx)
		{
			JsonElement inner;
			// an event's persistent calls: [{"target": {"ref": ...}, "method": "...", "argument": ...}, ...]
			if (v.ValueKind == JsonValueKind.Array && typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(expected))
			{
				Func<Type, object> calls = Prepare(v, typeof(List<UnityEngine.Events.PersistentCall>), owner, ctx);
				return t =>
				{
					UnityEngine.Events.UnityEventBase e = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(t, true);
					e.m_PersistentCalls = (List<UnityEngine.Events.PersistentCall>)calls(typeof(List<UnityEngine.Events.PersistentCall>));
					return e;
				};
			}
			if (v.ValueKind == JsonValueKind.Array && ElementType(expected) != null)
			{
				Type et = ElementType(expected);
				List<Func<Type, object>> items = v.EnumerateArray().Select(x => Prepare(x, et, owner, ctx)).ToList();
				return t =>
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i](et), i);
					if (t.IsArray) return a;
					IList list = (IList)Activator.CreateInstance(t);
					foreach (object o in a) list.Add(o);
					return list;
				};
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				if (v.TryGetProperty("ref", out inner))
				{
					string path = inner.GetString() ?? "";
					return t =>
					{
						Transform found = path.Length == 0 || path == "." ? ctx.Root.transform : ctx.Root.transform.Find(path);
						if ((object)found == null) { Warn(ctx, "no object " + path + " for a ref"); return null; }
						return FromObject(found._gameObject, t, false);
					};
				}
				if (v.TryGetProperty("prefab", out inner))
				{
					string path = inner.GetString();
					return t => IsSceneType(t) ? FromObject((GameObject)Resources.Load(path, typeof(GameObject)), t, false) : Resources.Load(path, t);
				}
				if (IsSceneType(expected) && owner != null)
				{
					GameObject child = Build(v, owner.transform, ctx, "GameObject");
					return t => FromObject(child, t, true);
				}
				if (!IsSceneType(expected))
				{
					List<KeyValuePair<MemberInfo, Func<Type, object>>> members = new List<KeyValuePair<MemberInfo, Func<Type, object>>>();
					foreach (JsonProperty p in v.EnumerateObject())
					{
						MemberInfo m = FindMember(expected, p.Name) ?? (MemberInfo)expected.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (m == null) { Warn(ctx, "no field " + p.Name + " on " + expected.Name); continue; }
						members.Add(new KeyValuePair<MemberInfo, Func<Type, object>>(m, Prepare(p.Value, MemberType(m), owner, ctx)));
					}
					return t =>
					{
						object o = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
							? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
						foreach (var p in members) Set(o, p.Key, p.Value(MemberType(p.Key)), ctx);
						return o;
					};
				}
			}
			JsonElement copy = v.Clone();
			return t => Scalar(copy, t, ctx);
		}

		internal static object FromObject(GameObject go, Type t, bool add)
		{
			if (go == null) return null;
			if (t == typeof(GameObject) || t == typeof(Object) || t == typeof(object)) return go;
			if (t == typeof(Transform)) return go.transform;
			if (t == typeof(RectTransform)) return go.transform as RectTransform;
			Component c = go.GetComponent(t);
			if (c == null && add && !t.IsAbstract && !t.IsInterface) c = go._inScene ? go.AddComponent(t) : AddQuiet(go, t);
			return c;
		}

		static object Scalar(JsonElement v, Type t, Context ctx)
		{
			try
			{
				if (v.ValueKind == JsonValueKind.Null) return null;
				t = Nullable.GetUnderlyingType(t) ?? t;
				if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				if (t.IsEnum)
					return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
				if (t == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetDouble() != 0 : v.GetBoolean();
				if (t.IsPrimitive || t == typeof(decimal))
					return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble(), t, CultureInfo.InvariantCulture);
				if (v.ValueKind == JsonValueKind.Array)
				{
					float[] n = v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
					float At(int i, float d) { return i < n.Length ? n[i] : d; }
					if (t == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
					if (t == typeof(Vector3)) return new Vector3(At(0, 0), At(1, 0), At(2, 0));
					if (t == typeof(Vector4)) return new Vector4(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
					if (t == typeof(Color)) return new Color(At(0, 0), At(1, 0), At(2, 0), At(3, 1));
					if (t == typeof(Color32)) return new Color32((byte)At(0, 0), (byte)At(1, 0), (byte)At(2, 0), (byte)At(3, 255));
					if (t == typeof(Quaternion)) return n.Length == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(At(0, 0), At(1, 0), At(2, 0));
					if (t == typeof(Rect)) return new Rect(At(0, 0), At(1, 0), At(2, 0), At(3, 0));
				}
				if (v.ValueKind == JsonValueKind.String)
				{
					string s = v.GetString();
					if ((t == typeof(Color) || t == typeof(Color32)) && s.StartsWith("#"))
					{
						uint x = uint.Parse(s.Substring(1), NumberStyles.HexNumber);
						if (s.Length == 7) x = (x << 8) | 0xFF;
						Color32 c = new Color32((byte)(x >> 24), (byte)(x >> 16), (byte)(x >> 8), (byte)x);
						return t == typeof(Color) ? (object)(Color)c : c;
					}
					if (typeof(Object).IsAssignableFrom(t) && !IsSceneType(t)) return Resources.Load(s, t);
				}
				Warn(ctx, "cannot make a " + t.Name + " of " + v.GetRawText());
			}
			catch (Exception ex)
			{
				Warn(ctx, "cannot make a " + t.Name + " of " + v.GetRawText() + ": " + ex.Message);
			}
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}

		// Each null serialized field of a game type's GameObject/Transform/engine-component type gets a blank child named after it.
		internal static void FillBlanks(GameObject root)
		{
			foreach (GameObject go in World.Subtree(root).ToArray())
			{
				foreach (Component c in go._components.ToArray())
				{
					if (Cloner.IsEngineType(c.GetType())) continue;
					foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
					{
						Type t = f.FieldType;
						if (Cloner.IsEngineType(f.DeclaringType) || !Cloner.IsEngineType(t) || !IsSceneType(t) || t.IsAbstract) continue;
						if (f.GetValue(c) is Object o && (object)o != null) continue;
						f.SetValue(c, FromObject(BlankChild(go, f.Name), t, true));
					}
				}
			}
		}

		static GameObject BlankChild(GameObject parent, string name)
		{
			if (!parent._inScene)
			{
				GameObject b = new GameObject(name, false, typeof(RectTransform));
				b.transform._parent = parent.transform;
				parent.transform._children.Add(b.transform);
				return b;
			}
			GameObject go = new GameObject(name, true, typeof(RectTransform));
			go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
