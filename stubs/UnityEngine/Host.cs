// Stand-in for the Unity player loop (not a Unity API): the host runs frames and turns typed commands into input; used by Player/ and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
	public static class Host
	{
		internal static readonly List<string> s_SceneNames = new List<string>();
		internal static readonly List<Action> s_SceneBuilders = new List<Action>();
		internal static bool s_Quit;
		const int DragFrames = 5;
		const float DragThreshold = 10f;

		// SceneManager.LoadScene(name) runs the builder; its build index is the registration order.
		public static void RegisterScene(string name, Action build)
		{
			int i = s_SceneNames.IndexOf(name);
			if (i >= 0) s_SceneBuilders[i] = build;
			else
			{
				s_SceneNames.Add(name);
				s_SceneBuilders.Add(build);
			}
		}

		// Back to a fresh start (registered scenes stay): no objects, coroutines, invokes, input or cached assets; time 0; PlayerPrefs read again.
		public static void Reset()
		{
			World.DestroyRoots(true);
			Scheduler.Reset();
			SceneManager.Reset();
			Time.Reset();
			Input.Reset();
			Resources.ClearCache();
			Net.Reset();
			PlayerPrefs.Load();
			s_Quit = false;
		}

		// For scene objects the host builds in code: each null serialized GameObject/Transform/engine-component field of the game's
		// components in the hierarchy gets a blank child named after the field, as a loaded view's fields do.
		public static void FillBlanks(GameObject root) { ViewLoader.FillBlanks(root); }

		public static void Frame()
		{
			foreach (Component c in World.AllComponents())
				if (c._on && !c._started && !c._destroyed) StartNow(c);
			if (Time.timeScale > 0f)
			{
				Phase("FixedUpdate");
				Physics2D.RunStep();
				Scheduler.ResumeFixedUpdate();
			}
			Phase("Update");
			Net.Settle();
			Scheduler.ResumeCoroutines();
			Scheduler.RunInvokes();
			Phase("LateUpdate");
			Scheduler.ResumeEndOfFrame();
			World.RunPendingDestroys();
			LayoutGroup.Pass();
			SceneManager.RunPendingLoad();
			Input.EndFrame();
			Time.Advance();
		}

		static void StartNow(Component c)
		{
			c._started = true;
			Messages.Call(c, "Start");
		}

		static void Phase(string method)
		{
			foreach (Component c in World.AllComponents())
			{
				if (!c._on || c._destroyed) continue;
				if (!c._started) StartNow(c);
				if (c._on && !c._destroyed) Messages.Call(c, method);
			}
		}

		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameSeconds));
			for (int i = 0; i < frames && !s_Quit; i++) Frame();
		}

		// Runs one command line (and the frames it needs, at least one); returns what was printed meanwhile.
		public static string Command(string line)
		{
			TextWriter console = Console.Out;
			StringWriter captured = new StringWriter();
			Console.SetOut(new Tee(console, captured));
			try
			{
				if (!Execute(line.Trim())) Frame();
			}
			catch (Exception ex)
			{
				Debug.LogException(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
			}
			finally
			{
				Console.SetOut(console);
			}
			return captured.ToString();
		}

		// The loop: a command a line until quit, Application.Quit or the end of the input.
		public static int Run(TextReader input)
		{
			Frame();
			string line;
			while (!s_Quit && (line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				Command(line);
			}
			foreach (Component c in World.AllComponents())
				if (c._on) Messages.Call(c, "OnApplicationQuit");
			return 0;
		}

		// true when the command ran frames itself
		static bool Execute(string line)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return false;
			string rest = words.Length > 1 ? line.Substring(line.IndexOf(words[1], words[0].Length, StringComparison.Ordinal)) : "";
			switch (words[0].ToLowerInvariant())
			{
				case "tap": Tap(words); return false;
				case "click": Click(rest); return false;
				case "push": Push(words); return false;
				case "type": TypeText(words.Length > 1 ? words[1] : "", words.Length > 2 ? rest.Substring(rest.IndexOf(words[2], words[1].Length, StringComparison.Ordinal)) : ""); return false;
				case "touch":
					Drag(Point(words, 1), Point(words, 1), 0, words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : 0f);
					return true;
				case "drag":
					Drag(Point(words, 1), Point(words, 3), DragFrames);
					return true;
				case "key":
					Key(rest);
					return true;
				case "wait":
					Wait(float.Parse(rest, CultureInfo.InvariantCulture));
					return true;
				case "show": Show(); return false;
				case "quit": s_Quit = true; return true;
				default:
					Console.Out.WriteLine("Unknown command: " + words[0]);
					return false;
			}
		}

		// tap Type.Method [args]: calls the method on the first active component of that type.
		static void Tap(string[] words)
		{
			int dot = words.Length > 1 ? words[1].LastIndexOf('.') : -1;
			if (dot < 0) { Console.Out.WriteLine("usage: tap Type.Method [args]"); return; }
			string typeName = words[1].Substring(0, dot), method = words[1].Substring(dot + 1);
			string[] args = words.Skip(2).ToArray();
			Type type = TypeFinder.Find(typeName, typeof(Component));
			// one of that very type before one of a derived type (a YesNoPopUp dialog over the terms popup, a Popup_Agree)
			Component target = type == null ? null : (Component)World.FindObjects(type, false).OrderBy(x => x.GetType() == type ? 0 : 1).FirstOrDefault();
			if (target == null) { Console.Out.WriteLine("No active " + typeName); return; }
			MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(x => x.Name == method && !x.IsGenericMethodDefinition && Fits(x.GetParameters(), args.Length))
				.OrderBy(x => x.GetParameters().Length == args.Length ? 0 : 1).ThenBy(x => x.IsPublic ? 0 : 1).FirstOrDefault();
			if (m == null) { Console.Out.WriteLine("No method " + typeName + "." + method + " taking " + args.Length + " argument(s)"); return; }
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length < args.Length) args = args.Take(ps.Length - 1).Concat(new[] { string.Join(" ", args.Skip(ps.Length - 1)) }).ToArray();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			object r = m.Invoke(target, values);
			if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
		}

		// as many arguments as parameters, fewer when the rest are optional, more when the last one is a string (the words joined)
		static bool Fits(ParameterInfo[] ps, int n)
		{
			if (ps.Length == n) return true;
			if (n < ps.Length) return ps.Skip(n).All(p => p.IsOptional);
			return ps.Length > 0 && ps.Last().ParameterType == typeof(string);
		}

		internal static object Convert(string s, Type t)
		{
			t = Nullable.GetUnderlyingType(t) ?? t;
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// the last one in hierarchy order: the top-most of those open
		static T Topmost<T>(string name, Func<T, bool> usable) where T : Component
		{
			T found = null;
			foreach (GameObject go in World.HierarchyOrder())
			{
				if (go.name != name || !go.activeInHierarchy) continue;
				T c = go.GetComponent<T>();
				if (c != null && usable(c)) found = c;
			}
			return found;
		}

		// click Name [n]: the n-th active object called Name in hierarchy order (without n, the top-most with a usable button),
		// clicked as a pointer click: its Button's onClick, else its pointer-click handler (or its parent's)
		static void Click(string rest)
		{
			string[] words = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int n = 0;
			string name = rest.Trim();
			if (words.Length > 1 && int.TryParse(words[words.Length - 1], out n)) name = rest.Substring(0, rest.LastIndexOf(words[words.Length - 1], StringComparison.Ordinal)).Trim();
			GameObject target;
			if (n > 0) target = World.HierarchyOrder().Where(x => x.name == name && x.activeInHierarchy).ElementAtOrDefault(n - 1);
			else
			{
				Button b = Topmost<Button>(name, x => x.isActiveAndEnabled && x.IsInteractable());
				target = b != null ? b.gameObject : World.HierarchyOrder().LastOrDefault(x => x.name == name && x.activeInHierarchy && Pointer.Handler<IPointerClickHandler>(x) != null);
			}
			if (target == null) { Console.Out.WriteLine("No active " + (n > 0 ? "object " + name + " " + n : "button " + name)); return; }
			PointerEventData data = new PointerEventData(EventSystem.current) { position = target.transform.position, pressPosition = target.transform.position };
			Pointer.Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
		}

		// push register <id> / push key=value ...: what the device's push plug-in does, a message to the NotificationManager object
		static void Push(string[] words)
		{
			GameObject manager = GameObject.Find("NotificationManager");
			if (manager == null) { Console.Out.WriteLine("No NotificationManager"); return; }
			if (words.Length == 3 && words[1] == "register")
			{
				manager.SendMessage("OnRegistrationSuccess", words[2]);
				return;
			}
			Dictionary<string, object> data = new Dictionary<string, object>();
			foreach (string pair in words.Skip(1))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0) data[pair.Substring(0, eq)] = pair.Substring(eq + 1);
			}
			manager.SendMessage("OnNotificationReceived", data);
		}

		static void TypeText(string name, string text)
		{
			InputField f = Topmost<InputField>(name, x => x.isActiveAndEnabled);
			if (f != null) { f.Type(text); return; }
			// a dropdown: the option with that text, as a player picks it from the list
			Dropdown d = Topmost<Dropdown>(name, x => x.isActiveAndEnabled);
			if (d == null) { Console.Out.WriteLine("No active input field or dropdown " + name); return; }
			int i = d.options.FindIndex(o => o.text == text);
			if (i < 0) { Console.Out.WriteLine("No option " + text + " in " + name); return; }
			d.value = i;
		}

		static void Key(string name)
		{
			KeyCode key;
			if (!Enum.TryParse(name.Trim(), true, out key)) { Console.Out.WriteLine("Unknown key " + name); Frame(); return; }
			Input.SetKey(key, true);
			Frame();
			Input.SetKey(key, false);
			Frame();
		}

		static Vector2 Point(string[] words, int i)
		{
			return new Vector2(float.Parse(words[i], CultureInfo.InvariantCulture), float.Parse(words[i + 1], CultureInfo.InvariantCulture));
		}

		// A touch (moves == 0), held for some seconds (a long press), or a drag: a down frame, moving frames, an up frame; pointer handlers under the point get their events.
		static void Drag(Vector2 from, Vector2 to, int moves, float hold = 0f)
		{
			PointerEventData data = new PointerEventData(EventSystem.current) { position = from, pressPosition = from };
			GameObject target = Pointer.Hit(from);
			Input.SetPointer(from, TouchPhase.Began, Vector2.zero);
			Pointer.Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Frame();
			if (hold > 0f) Wait(hold);
			// as in Unity, the drag events all go to the object that takes drags for the pressed one, wherever the dragged item moves meanwhile
			GameObject dragger = Pointer.Handler<IDragHandler>(target);
			Vector2 at = from;
			for (int i = 1; i <= moves; i++)
			{
				Vector2 next = Vector2.Lerp(from, to, (float)i / moves);
				if (i == 1)
				{
					// the drag begins once the pointer passes the drag threshold, near the press
					data.position = from + (to - from).normalized * Mathf.Min(DragThreshold, (to - from).magnitude);
					data.delta = data.position - from;
					Pointer.Send<IBeginDragHandler>(dragger, h => h.OnBeginDrag(data));
				}
				data.delta = next - at;
				data.position = next;
				at = next;
				Input.SetPointer(next, TouchPhase.Moved, data.delta);
				Pointer.Send<IDragHandler>(dragger, h => h.OnDrag(data));
				Frame();
			}
			data.delta = Vector2.zero;
			Input.SetPointer(to, TouchPhase.Ended, Vector2.zero);
			Pointer.Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			if (moves > 0) Pointer.Send<IEndDragHandler>(dragger, h => h.OnEndDrag(data));
			else Pointer.Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
			Frame();
		}

		// show: every active object with an enabled, non-empty Text, as "path: text".
		static void Show()
		{
			foreach (GameObject go in World.HierarchyOrder())
			{
				if (!go.activeInHierarchy) continue;
				Text t = go.GetComponent<Text>();
				if (t == null || !t.enabled || string.IsNullOrEmpty(t.text)) continue;
				Console.Out.WriteLine(Path(go.transform) + ": " + t.text.Replace("\r", "").Replace("\n", "\\n"));
			}
		}

		internal static string Path(Transform t)
		{
			return (object)t._parent == null ? t.name : Path(t._parent) + "/" + t.name;
		}

		sealed class Tee : TextWriter
		{
			readonly TextWriter m_A, m_B;
			public Tee(TextWriter a, TextWriter b) { m_A = a; m_B = b; }
			public override Encoding Encoding { get { return m_A.Encoding; } }
			public override void Write(char value) { m_A.Write(value); m_B.Write(value); }
			public override void Write(string value) { m_A.Write(value); m_B.Write(value); }
			public override void WriteLine(string value) { m_A.WriteLine(value); m_B.WriteLine(value); }
			public override void Flush() { m_A.Flush(); m_B.Flush(); }
		}
	}
}
