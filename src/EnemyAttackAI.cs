/*
 * Forwards player detection events to enemyAI by its aiType: Walk_Detected reacts only on
 * detection, Slient_Detected runs the same action on detection and loss, and other types ignore
 * both.
 */
using UnityEngine;
using Torronor;
using PathologicalGames;

public class EnemyAttackAI : MonoBase
{
	
	#region Variables
	public TargetTracker tracker;

	public EnemyAI enemyAI;


	#endregion

	// Use this for initialization
	void Start ()
	{
		// Replaces any Inspector value with the TargetTracker on this object.
		tracker = GetComponent<TargetTracker> ();
	}

	public void OnDetectedPlayer (Songoku songoku)
	{
		switch (enemyAI.aiType) {
		case EnemyAIType.Walk_Detected:
			enemyAI.WalkDetectedAction ();
			break;

		case EnemyAIType.Slient_Detected:
			enemyAI.SlientDetectedAction ();
			break;
		
		default:
			break;
		}
	}
	
	public void OnNotDetectedPlayer (Songoku songoku)
	{
		
		switch (enemyAI.aiType) {
		case    EnemyAIType.Walk_Detected:
			break;
		case    EnemyAIType.Slient_Detected:
			enemyAI.SlientDetectedAction ();
			break;
		default:
			break;
			
		}
	}
}
