using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts like a fresh run of the program, and fails if a script threw.
public abstract class Play : IDisposable
{
	static Dictionary<FieldInfo, object> initial;
	readonly int errors;

	protected Play()
	{
		if (initial == null)
		{
			Scenes.Register();
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(levelSelect).Assembly.GetTypes())
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
					initial[field] = field.GetValue(null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial) field.Key.SetValue(null, field.Value);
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
