/*
 * Floating platform that bobs up and down in a loop. Depending on type, it either starts a looping
 * path after timeStart seconds, or builds that path paused and starts it once the player is
 * detected above. In AutoMove mode, the trigger handlers pause the bob while the player touches
 * the platform.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Torronor;

public class PlatformMove : ItemBase {

	[Header("Chỉ số và cấu hình")]
	public PlatformMoveType type;
	public float speed;
	public float timeStart;
	public Holoville.HOTween.Path.HOPath path;
	public LayerMask maskPlayer;
	//====================
	Sequence seqIdle;
	Tweener tweenMove;
	bool isIdle = true;

	// Use this for initialization
	void Start () {
		// isIdle starts true and this class never changes it, so seqIdle always exists before the
		// branches below pause it.
		if(isIdle){
			seqIdle = DOTween.Sequence();
			// Both targets come from the starting y, so a platform at 2 moves to 2.15, then to
			// 1.85.
			seqIdle.Append(itemTrans.DOMoveY(itemTrans.position.y + 0.15f, 1)).Append(itemTrans.DOMoveY(itemTrans.position.y - 0.15f, 1)).SetLoops(-1, LoopType.Yoyo);
		}
		if(type == PlatformMoveType.AutoMove){
			DOTween.Sequence().AppendInterval(timeStart).AppendCallback(()=>{
				seqIdle.Pause();
				// SetRelative turns the path points into offsets from the current position, and
				// speed is used as the tween duration in seconds.
				tweenMove = itemTrans.DOPath(path.Points, speed, PathType.CatmullRom, PathMode.TopDown2D, 10).SetEase(Ease.Linear).SetRelative().SetLoops(-1, LoopType.Yoyo);
			});
		} 
		else if(type == PlatformMoveType.MoveDetectPlayer){
			seqIdle.Pause();
			tweenMove = itemTrans.DOPath(path.Points, speed, PathType.CatmullRom, PathMode.TopDown2D, 10).SetEase(Ease.Linear).SetRelative().SetLoops(-1, LoopType.Yoyo);
			tweenMove.Pause();
			StartCoroutine("StartMoveDetectPlayer");
		}
	}
	// Use this for starting move when detect player
	IEnumerator StartMoveDetectPlayer(){
		while(true){
			yield return new WaitForSeconds(0.4f);
			// The line is 2 units wide and sits 0.5 above the collider offset; once it finds the
			// player the path starts and keeps looping.
			bool cast  = Physics2D.Linecast(new Vector2(itemTrans.position.x - 1, itemTrans.position.y + collider2D.offset.y + 0.5f), new Vector2(itemTrans.position.x + 1, itemTrans.position.y + collider2D.offset.y + 0.5f), maskPlayer);
			Debug.DrawLine(new Vector2(itemTrans.position.x - 1, itemTrans.position.y + collider2D.offset.y + 0.5f), new Vector2(itemTrans.position.x + 1, itemTrans.position.y + collider2D.offset.y + 0.5f));
			if(cast){
				if(!tweenMove.IsPlaying()){
					tweenMove.Play();
				}
			} 
		}
	}
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if(col.CompareTag(Tags.PLAYER)){
			if(type == PlatformMoveType.AutoMove){
				seqIdle.Pause();
			} 
		}
	}
	public override void OnTriggerExit2D (Collider2D col)
	{
		if(col.CompareTag(Tags.PLAYER)){
			if(type == PlatformMoveType.AutoMove){
				seqIdle.Play();
			}
		}
	}
}
