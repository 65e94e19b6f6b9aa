// Stand-in for Unity's script type look-up (UnityEngine.dll): finds a class by name across the loaded assemblies (views, CreateInstance by name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

		// Full name first (game types are global), then the simple name among subclasses of baseType.
		internal static Type Find(string name, Type baseType)
		{
			string key = name + "|" + baseType.FullName;
			Type found;
			if (s_Cache.TryGetValue(key, out found)) return found;
			Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in asms)
			{
				found = a.GetType(name, false);
				if (found != null && baseType.IsAssignableFrom(found)) break;
				found = null;
			}
			if (found == null)
			{
				foreach (Assembly a in asms.OrderBy(x => x == typeof(Object).Assembly ? 1 : 0))
				{
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(x => x != null).ToArray(); }
					found = types.FirstOrDefault(t => t.Name == name && baseType.IsAssignableFrom(t));
					if (found != null) break;
				}
			}
			if (found != null) s_Cache[key] = found;
			return found;
		}
	}
}
