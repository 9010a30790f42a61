/*
 * NPC that, when the player enters its trigger, plays a sound, switches to the meet animation and
 * shows its message in the help panel. When the player exits, it returns to idle, hides the panel
 * and mirrors its x scale by which side the player is on.
 */
using UnityEngine;
using Spine.Unity;
using Torronor;
using JsonFx.Json;

public class Supporter : CharacterBase {

	public SupporterEnum sType;
	public string message;

	[SpineAnimation("","")]
	public string idle;
	[SpineAnimation("","")]
	public string meet;

	[Header("Khoảng phát hiện gặp nhau")]
	public Transform begin;
	public Transform end;
	public LayerMask playerMask;

	void Start () {
	}
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if(col.CompareTag(Tags.PLAYER)){
			if(sType == SupporterEnum.Turle){
				SoundManager.Instance.PlaySound("kame");

			} else if(sType == SupporterEnum.Kame){
				SoundManager.Instance.PlaySound("kame");

			} else if(sType == SupporterEnum.Krilin){
				SoundManager.Instance.PlaySound("kame");
			}
			SetAnimationName(meet);
			SingletonGame<PanelHelp>.Instance.Show(message);
		}
	}
	public override void OnTriggerExit2D (Collider2D col)
	{
		if(col.CompareTag(Tags.PLAYER)){
			SetAnimationName(idle);
			SingletonGame<PanelHelp>.Instance.Hide();
			// Scale x becomes -1 when the supporter is right of the player, and 1 otherwise,
			// including when both are at the same x.
			if(characterTrans.position.x > ControllerManager.GetSongoku().transform.position.x){
				characterTrans.localScale = new Vector3(-1, 1, 1);
			}
			else{
				characterTrans.localScale = new Vector3(1, 1, 1);
			}
		}
	}
}
