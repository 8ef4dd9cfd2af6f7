/*
 * Declares one parameterless Shoot action for implementing types to provide.
 */
using UnityEngine;

public interface I_Shoot 
{
	void Shoot();
}
