/*
 * Reports every limb collision to Mage before the base limb handling.
 */
using UnityEngine;

public class EvilMageLimbHitRegister : RagdollLimbHitRegister 
{
	public  EvilMage 	Mage;

	public void OnCollisionEnter(Collision col)
	{
		this.Mage.Hit();
		
		base.OnCollisionEnter(col);
	}
}
