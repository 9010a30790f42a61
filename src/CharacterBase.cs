/*
 * Shared base for Spine-animated characters. Awake caches the transform, skeleton, renderer, box
 * collider and motor from the same object, and the other members act on those cached references,
 * so they need Awake to have run first. The animation setters also record the last animation name
 * so subclasses can query it, and the empty collision hooks are there for subclasses to override.
 */
using UnityEngine;
using Spine;
using System;
using Spine.Unity;

public class CharacterBase : MonoBehaviour {

	[HideInInspector]
	public Transform characterTrans;
	protected SkeletonAnimation skeletonAnimation;
	protected MeshRenderer meshRenderer;
	protected BoxCollider2D collider2D;
	protected PlatformerMotor2D _motor;
	//=====================
	protected string animationName; //trạng thái hiện tại của animation state

	/// <summary>
	/// A subclass overriding this must call base.Awake, or every cached field stays null.
	/// </summary>
	public virtual void Awake ()
	{
		characterTrans = transform;
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		meshRenderer = GetComponent<MeshRenderer>();
		collider2D = GetComponent<BoxCollider2D>();
		_motor = GetComponent<PlatformerMotor2D>();
	}
	public virtual void OnCollisionEnter2D (Collision2D col)
	{
	}
	public virtual void OnTriggerEnter2D (Collider2D col)
	{
	}
	public virtual void OnTriggerExit2D (Collider2D col)
	{
	}
	public bool FlipFace{
		get{ return skeletonAnimation.skeleton.flipX; }
	}
	public void FlipFaceAsisX(bool flip){
		FlipFaceAsisX(flip, null);
	}
	public void FlipFaceAsisX(bool flip, System.Action callback){
		skeletonAnimation.skeleton.flipX = flip;
		if(callback != null){
			callback();
		}
	}
	public void FlipFaceAsisY(bool flip){
		skeletonAnimation.skeleton.flipY = flip;
	}
	public void SetAnimationName(string animationName){
		this.animationName = animationName;
		skeletonAnimation.AnimationName = animationName;
	}
	public void SetAnimationState(int trackIndex, string animationName, bool loop){
		this.animationName = animationName;
		skeletonAnimation.state.SetAnimation(trackIndex, animationName, loop);
	}
	/// <summary>
	/// Unlike the two setters above, queueing does not update animationName, so GetStateAnimation
	/// keeps reporting the animation that was set before the queued one.
	/// </summary>
	public void AddAnimationState(int trackIndex, string animationName, bool loop, float time){
		skeletonAnimation.state.AddAnimation(trackIndex, animationName, loop, time);
	}
	public string GetStateAnimation(){
		return animationName;
	}
	public void SetColor(Color color){
		skeletonAnimation.skeleton.SetColor(color);
	}
}
