using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on the game scene, built by the start's own scene code, and plays it through
/// frames and touches, as the start does.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		System.Console.SetOut(output);
		Scenes.Register();
		Load(0);
	}

	protected static void Load(int index)
	{
		Engine.Load(index);
		Engine.Frame();
	}

	protected static void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			Engine.Frame();
		}
	}

	protected static void Tap(float x, float y)
	{
		Engine.Tap(x, y);
		Engine.Frame();
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static GameObject[] All(string name) => Engine.objects.Where(o => o.name == name).ToArray();
	protected static Gun_Regular Gun(string name) => All(name)[0].GetComponent<Gun_Regular>();
	protected static string Ammo => Find("AmmoText").GetComponent<TextMesh>().text;

	protected static void Draw()
	{
		FPS_Weapons.ForceSwitchWeapon(0);
		Wait(0.6f);
	}

	protected static void Fire()
	{
		FPS_Weapons.GetCurrentWeapon().Fire();
		Engine.Frame();
	}

	protected static void ShootAt(GameObject target, int shots)
	{
		for (int i = 0; i < shots; i++)
		{
			Find("Main Camera").transform.LookAt(target.transform);
			Fire();
			Wait(0.2f);
		}
	}
}
