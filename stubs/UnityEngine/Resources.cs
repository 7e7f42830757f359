// Stand-in for the Unity engine (not available here): UnityEngine.Resources, loading prefabs and data files by path.
//
// Where: the folder "Resources" beside the running program (the Game project copies 001_Assets/Resources/** there),
// else 001_Assets/Resources found by walking up from the program's folder (the source tree).
//
// A prefab is a plain text file <path>.prefab, one statement a line; blank lines and lines starting with # are skipped.
// A statement without a path applies to the prefab's root object; with a path, to that child (created as needed):
//     child: Model/Body                     a child object (and Model on the way)
//     component: Helicopter                 a component on the root, by class name (simple or full), any loaded assembly
//     component Model/Body: MeshRenderer    a component on a child
//     layer Model/Body: 4                   the object's layer
//     set Model/Body: BoxCollider.size = 1 2 3
//                                           a field of a component of that object: a game script's public
//                                           field (what Instantiate keeps), an engine component's field or
//                                           property. Values: numbers, true/false, enum members, "x y z" vectors
// Loading a prefab gives an inactive template (not in the scene, no messages) that Object.Instantiate clones.
//
// A path with no prefab gives: a TextAsset when a data file <path>.txt exists; otherwise a blank placeholder of the type
// asked for: Texture2D 64x64 or the size in <path>.texture (also when no type is given), AudioClip, Font, an empty
// template GameObject, or a new object of any other Object type with a parameterless constructor (Material, GUISkin);
// TextAsset without a data file gives null. Loads are cached: the same path gives the same object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		private static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		private static string rootFolder;

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + "|" + path;
			Object cached;
			if (cache.TryGetValue(key, out cached) && cached != null)
			{
				return cached;
			}
			Object loaded = LoadUncached(path, systemTypeInstance);
			cache[key] = loaded;
			return loaded;
		}

		internal static void Reset()
		{
			cache.Clear();
			templates.Clear();
			rootFolder = null;
		}

		private static Object LoadUncached(string path, Type type)
		{
			string file = Path.Combine(Root(), path.Replace('/', Path.DirectorySeparatorChar));
			string shortName = path.Substring(path.LastIndexOf('/') + 1);
			bool asObject = type == typeof(Object);
			if ((asObject || type == typeof(GameObject)) && File.Exists(file + ".prefab"))
			{
				GameObject template;
				if (!templates.TryGetValue(path, out template))
				{
					template = LoadPrefab(path, file + ".prefab", shortName);
					templates[path] = template;
				}
				return template;
			}
			if ((asObject || type == typeof(TextAsset)) && File.Exists(file + ".txt"))
			{
				return new TextAsset(shortName, File.ReadAllText(file + ".txt"));
			}
			if (type == typeof(TextAsset))
			{
				return null;
			}
			if (asObject || type == typeof(Texture) || type == typeof(Texture2D))
			{
				// The art's size, where the layout reads it, is in <path>.texture ("width height").
				string[] size = File.Exists(file + ".texture") ? File.ReadAllText(file + ".texture").Split((char[])null, StringSplitOptions.RemoveEmptyEntries) : new[] { "64", "64" };
				Texture2D texture = new Texture2D(int.Parse(size[0], CultureInfo.InvariantCulture), int.Parse(size[1], CultureInfo.InvariantCulture));
				texture.name = shortName;
				return texture;
			}
			if (type == typeof(GameObject))
			{
				return new GameObject(shortName, false);
			}
			if (type == typeof(AudioClip))
			{
				return new AudioClip(shortName, 0f);
			}
			if (type == typeof(Font))
			{
				return new Font(shortName);
			}
			if (typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				Object blankObject = (Object)Activator.CreateInstance(type);
				blankObject.name = shortName;
				return blankObject;
			}
			return null;
		}

		private static string Root()
		{
			if (rootFolder != null)
			{
				return rootFolder;
			}
			string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (Directory.Exists(beside))
			{
				rootFolder = beside;
				return rootFolder;
			}
			for (DirectoryInfo folder = new DirectoryInfo(AppContext.BaseDirectory); folder != null; folder = folder.Parent)
			{
				string candidate = Path.Combine(folder.FullName, "001_Assets", "Resources");
				if (Directory.Exists(candidate))
				{
					rootFolder = candidate;
					return rootFolder;
				}
			}
			rootFolder = beside;
			return rootFolder;
		}

		private static GameObject LoadPrefab(string path, string file, string shortName)
		{
			GameObject root = new GameObject(shortName, false);
			int lineNumber = 0;
			foreach (string rawLine in File.ReadAllLines(file))
			{
				lineNumber++;
				string line = rawLine.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				int colon = line.IndexOf(':');
				if (colon < 0)
				{
					throw new FormatException(path + ".prefab line " + lineNumber + ": no ':'");
				}
				string head = line.Substring(0, colon).Trim();
				string value = line.Substring(colon + 1).Trim();
				string keyword = head;
				string childPath = null;
				int space = head.IndexOf(' ');
				if (space > 0)
				{
					keyword = head.Substring(0, space);
					childPath = head.Substring(space + 1).Trim();
				}
				GameObject target = childPath == null ? root : Child(root, childPath);
				switch (keyword)
				{
					case "child":
						Child(target, value);
						break;
					case "component":
						Type type = GameObject.FindComponentType(value);
						if (type == null)
						{
							throw new FormatException(path + ".prefab line " + lineNumber + ": no component class " + value);
						}
						target.AddComponentInternal(type, false);
						break;
					case "layer":
						target.layer = int.Parse(value, CultureInfo.InvariantCulture);
						break;
					case "set":
						SetMember(target, value, path + ".prefab line " + lineNumber);
						break;
					default:
						throw new FormatException(path + ".prefab line " + lineNumber + ": unknown statement " + keyword);
				}
			}
			return root;
		}

		private static GameObject Child(GameObject root, string childPath)
		{
			Transform step = root.transform;
			foreach (string part in childPath.Split('/'))
			{
				Transform next = step.Find(part);
				if (next == null)
				{
					GameObject created = new GameObject(part, false);
					created.transform.SetParentInternal(step);
					next = created.transform;
				}
				step = next;
			}
			return step.gameObject;
		}

		// "Component.member = value"
		private static void SetMember(GameObject target, string statement, string where)
		{
			int equals = statement.IndexOf('=');
			int dot = statement.IndexOf('.');
			if (equals < 0 || dot < 0 || dot > equals)
			{
				throw new FormatException(where + ": expected Component.member = value");
			}
			string componentName = statement.Substring(0, dot).Trim();
			string memberName = statement.Substring(dot + 1, equals - dot - 1).Trim();
			string text = statement.Substring(equals + 1).Trim();
			Component component = target.GetComponent(componentName);
			if (component == null)
			{
				throw new FormatException(where + ": no component " + componentName + " on " + target.name);
			}
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(memberName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (field != null && type.Namespace != "UnityEngine" && !field.IsPublic)
				{
					throw new FormatException(where + ": " + componentName + "." + memberName + " is not public, so Instantiate would not keep it");
				}
				if (field != null)
				{
					field.SetValue(component, ParseValue(text, field.FieldType, where));
					return;
				}
				// A game script's property is not kept by Instantiate (as in Unity), so only engine components take one.
				PropertyInfo property = type.GetProperty(memberName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (property != null && property.CanWrite && type.Namespace == "UnityEngine")
				{
					property.SetValue(component, ParseValue(text, property.PropertyType, where), null);
					return;
				}
			}
			throw new FormatException(where + ": " + componentName + " has no member " + memberName);
		}

		private static object ParseValue(string text, Type type, string where)
		{
			if (type.IsEnum)
			{
				return Enum.Parse(type, text);
			}
			if (type == typeof(Vector3))
			{
				string[] parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				return new Vector3(Number(parts[0]), Number(parts[1]), Number(parts[2]));
			}
			if (type == typeof(bool) || type == typeof(int) || type == typeof(float))
			{
				return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			}
			throw new FormatException(where + ": cannot set a " + type.Name + " from text");
		}

		private static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}
	}
}
