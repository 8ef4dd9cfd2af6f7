using System.Collections.Generic;
using System;

/// <summary>
/// Static registry shared by every FPS_Weapons. Only one weapon is current at a time.
/// </summary>
public class FPS_Weapons : FPS_Root
{
	[System.Serializable]
	public class Weapon {
		public string name;
		public int index;

		public Action Fire;
		public Action HideWeapon;
		public Action ShowWeapon;
		public Action Reload;
	}

	/// <summary>
	/// This is a position in weaponList, not the Weapon.index field.
	/// </summary>
	private static int currentWeaponIndex = 0;
	private static int i = 0;

	
	private static List<Weapon> weaponList = new List<Weapon>();

	public static void AddWeapon (Weapon weapon)
	{
		weaponList.Add(weapon);
	}

	public static void RemoveWeapon (Weapon weapon)
	{
		weaponList.Remove(weapon);
	}

	/// Switch weapon to the weapon that is at the given index.
	public static void SwitchWeapon (int index)
	{	
		//go through the weapon list to find the weapon with the correct index
		for(i = 0; i < weaponList.Count; i++)
		{
			// This only hides the current weapon. The new one is shown when FinishedHiding is
			// called.
			if(weaponList[i].index == index)
			{
				//hide the current weapon
				weaponList[currentWeaponIndex].HideWeapon();
				//Change weapon through HideWeapon Event
				currentWeaponIndex = i;
			}
		}
	}

	/// Switch weapon to the weapon that goes by the given name
	public static void SwitchWeapon (string name)
	{	
		//go through the weapon list to find the weapon with the correct name
		for(i = 0; i < weaponList.Count; i++)
		{
			if(weaponList[i].name == name)
			{	
				//hide the current weapon
				weaponList[currentWeaponIndex].HideWeapon();	
				//Change weapon through HideWeapon event
				currentWeaponIndex = i;
			}
		}
	}

	/// Switch Weapon to the next weapon in the index
	public static void SwitchWeapon ()
	{
		//hide current weapon
		weaponList[currentWeaponIndex].HideWeapon();

		// Wraps after the last weapon: with three weapons, position 2 goes to 0.
		if(currentWeaponIndex + 1 >= weaponList.Count)
		{
			currentWeaponIndex = 0;
		}
		else
		{
			currentWeaponIndex++;
		}
	}

	public static void ForceSwitchWeapon (int index)
	{	
		//go through the weapon list to find the weapon with the correct index
		for(i = 0; i < weaponList.Count; i++)
		{
			if(weaponList[i].index == index)
			{
				//we want to force the weapon change, so do it immediatly and call the FinishedHiding event early
				currentWeaponIndex = i;
				// Skips hiding the old weapon and shows the new one at once.
				FinishedHiding();
			}
		}
	}

	public static void FinishedHiding()
	{
		//the current weapon has finished hiding, so show the new one
		weaponList[currentWeaponIndex].ShowWeapon();
	}

	public static List<Weapon> GetWeaponList ()
	{
		return weaponList;
	}

	public static Weapon GetCurrentWeapon ()
	{
		// Throws when the list is empty.
		return weaponList[currentWeaponIndex];
	}
}
