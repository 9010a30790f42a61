using UnityEngine;

// Mono base class, same with Mono executed by C# in Unity 
public class MonoBase : MonoBehaviour
{

	/// <summary>
	/// Empty virtual hooks for Unity's 2D physics messages, so subclasses can override them.
	/// </summary>
	public virtual void OnCollisionEnter2D(Collision2D col){	
	}

	public virtual void OnTriggerEnter2D(Collider2D col){	
	}
	
	public virtual void OnTriggerExit2D(Collider2D col){	
	}
}
