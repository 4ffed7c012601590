/*
 * Before each test, the constructor writes back every assignable static field as it was after
 * static construction, clears PlayerPrefs and declines purchases; Dispose then requires the host's
 * error count to be unchanged. Helpers find objects, check whether they show, tap them and play
 * through the scenes.
 */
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
	/// <summary>
	/// Static field values captured right after every type's static constructor ran, before any
	/// test changed them.
	/// </summary>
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
		// An object that exists with its renderer off counts as hidden.
		return go != null && go.GetComponent<Renderer>().enabled;
	}

	protected static void Click(string name)
	{
		// Fails the test with the object's name when the host reports that the tap did not land.
		Assert.True(Host.Click(name), name + " is not shown");
	}

	protected static WayPointKeeper Keeper { get { return Find<WayPointKeeper>("PlayerRoute"); } }

	protected static GameVariables Variables { get { return Find<GameVariables>("gm"); } }

	// Plays as a player would: shoots each zombie that stands, reloads when empty, until the
	// camera heads for waypoint `index`.
	protected static void RideTo(int index)
	{
		// The 20000-step cap stops a stuck route from hanging the test; the assert below then
		// fails.
		for (int i = 0; i < 20000 && Keeper.index < index; i++)
		{
			GameObject zombie = GameObject.FindGameObjectsWithTag("Enemy").FirstOrDefault(z => z.GetComponent<ZombieBehavior>().health > 0);
			// Press the reload key first when the magazine is empty, otherwise shoot; with no
			// standing zombie, time moves one step.
			if (zombie != null && Variables.bullets == 0) Host.Key("a");
			else if (zombie != null) Click(zombie.name);
			else Host.Frames(Host.step);
		}
		Assert.Equal(index, Keeper.index);
	}

	// Waits, without shooting, until the game-over menu shows.
	protected static void WaitForGameOver()
	{
		for (int i = 0; i < 3000 && !(Find<PlayerHealth>("Player").die && Find<Collider>("Exit").enabled); i++) Host.Frames(Host.step);
		Assert.True(Shown("Exit"));
	}
}
