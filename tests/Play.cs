using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts like a fresh run of the program, and fails if a script threw.
public abstract class Play : IDisposable
{
	static bool registered;
	readonly int errors;

	protected Play()
	{
		if (!registered) Scenes.Register();
		registered = true;
		foreach (Type type in typeof(levelSelect).Assembly.GetTypes().Where(t => t.TypeInitializer != null || t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any()))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
		}
		PlayerPrefs.DeleteAll();
		StandInStore.Approve(false);
		errors = Host.errors;
	}

	public void Dispose()
	{
		Assert.Equal(errors, Host.errors);
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && go.GetComponent<Renderer>().enabled;
	}

	protected static void Click(string name)
	{
		Assert.True(Host.Click(name), name + " is not shown");
	}
}
