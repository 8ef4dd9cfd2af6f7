using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds the game scene, runs frames, and takes the player's touches as typed
/// commands, one a line. Each command is followed by one frame.
/// </summary>
static class Program
{
	/// <summary>
	/// Scenes must be registered before Load, which picks a scene by its index in that list.
	/// </summary>
	static void Main()
	{
		Scenes.Register();
		Engine.Load(0);
		Engine.Frame();
		string line;
		// Input ends at end of stream or once the engine has quit, for example from a quit button.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (words.Length > 0)
				{
					Command(words[0], string.Join(" ", words.Skip(1)));
				}
			}
			catch (Exception e)
			{
				// A failed command prints its message and runs no frame, because the exception
				// skips the Engine.Frame call at the end of Command.
				Console.WriteLine("! " + e.Message);
			}
		}
	}

	static void Command(string command, string rest)
	{
		switch (command)
		{
			case "tap":
				string[] point = rest.Split(' ');
				Engine.Tap(float.Parse(point[0]), float.Parse(point[1]));
				break;
			case "force":
				FPS_Weapons.ForceSwitchWeapon(int.Parse(rest));
				break;
			case "switch":
				// Empty means the next weapon and a number means an index. Any other text is a
				// name, so a gun named with digits cannot be picked by name.
				if (rest == "")
				{
					FPS_Weapons.SwitchWeapon();
				}
				else if (int.TryParse(rest, out int index))
				{
					FPS_Weapons.SwitchWeapon(index);
				}
				else
				{
					FPS_Weapons.SwitchWeapon(rest);
				}
				break;
			case "fire":
				FPS_Weapons.GetCurrentWeapon().Fire();
				break;
			case "reload":
				FPS_Weapons.GetCurrentWeapon().Reload();
				break;
			case "aim":
				// Find matches only active objects. The throw gives a readable message instead of
				// a null dereference.
				GameObject target = GameObject.Find(rest) ?? throw new Exception("no active " + rest);
				GameObject.Find("Main Camera").transform.LookAt(target.transform);
				break;
			case "wait":
				// The limit is parsed again on each step. Zero or a negative value runs no frame,
				// and the return skips the extra frame below.
				for (float t = 0; t < float.Parse(rest) && !Engine.quit; t += Time.deltaTime)
				{
					Engine.Frame();
				}
				return;
			case "screen":
				Show();
				break;
			default:
				throw new Exception("commands: tap X Y, force N, switch [N|NAME], fire, reload, aim NAME, wait S, screen");
		}
		Engine.Frame();
	}

	static void Show()
	{
		Engine.screen.ForEach(Console.WriteLine);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var text = o.GetComponent<TextMesh>();
			var audio = o.GetComponent<AudioSource>();
			Console.WriteLine(o.name + " " + o.transform.position
				+ (text != null ? " text \"" + text.text + "\"" : "")
				+ (o.animation?.playing != null ? " playing " + o.animation.playing : "")
				+ (audio?.clip != null ? " sound " + audio.clip : ""));
		}
	}
}
