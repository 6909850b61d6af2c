// Every scene the game loads: each builder is a static method marked with its scene's name.
using System;
using System.Reflection;
using UnityEngine;

namespace Host.Scenes
{
	[AttributeUsage(AttributeTargets.Method)]
	public class SceneAttribute : Attribute
	{
		public readonly string Name;

		public SceneAttribute(string name)
		{
			Name = name;
		}
	}

	public static class SceneList
	{
		public static void Register()
		{
			foreach (Type type in typeof(SceneList).Assembly.GetTypes())
			{
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					SceneAttribute scene = m.GetCustomAttribute<SceneAttribute>();
					if (scene != null)
					{
						Engine.RegisterScene(scene.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
					}
				}
			}
		}
	}
}
