/*
 * Bounce pad: when the player enters, the sprite squashes to 0.7 and back over 0.4 seconds and the
 * player jumps by jumpHeight; 0.1 seconds after the player exits, their jump is reset.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Một tấm bạt bật khi bước lên
/// </summary>
public class JumpPop : ItemBase {

	[Header("Độ cao bật nhảy")]
	public float jumpHeight;
	public Transform spriteJumpPop;

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if(col.CompareTag(Tags.PLAYER)){
			DOTween.Sequence().Append(spriteJumpPop.DOScaleY(0.7f, 0.2f)).Append(spriteJumpPop.DOScaleY(1f, 0.2f));
			ControllerManager.GetSongoku().JumpPop(jumpHeight);
		}
	}
	public override void OnTriggerExit2D (Collider2D col)
	{
		if(col.CompareTag(Tags.PLAYER)){
			DOTween.Sequence().AppendInterval(0.1f).AppendCallback(()=>{
				ControllerManager.GetSongoku().ResetJump();
			});
		}
	}
}
