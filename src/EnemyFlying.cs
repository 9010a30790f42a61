/*
 * Flying enemy whose hurt, fighting, death and trigger-entry methods all have empty bodies.
 */
using UnityEngine;
using Torronor;

public class EnemyFlying : EnemyBase
{
	#region FUNCTIONS -----

	#region Enemy Fighting

	public void Hurt()
	{

	}

	public void Fighting()
	{

	}

	public void Death()
	{

	}

	#endregion

	#endregion

	public override void OnTriggerEnter2D(Collider2D col)
	{
	}

}
