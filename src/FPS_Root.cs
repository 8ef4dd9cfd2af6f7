using UnityEngine;

/// <summary>
/// Base of the weapon kit's registry, FPS_Weapons.
/// </summary>
public class FPS_Root : MonoBehaviour
{
}
