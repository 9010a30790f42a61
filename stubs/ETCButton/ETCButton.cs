// Stand-in for Easy Touch Controls' button (ETCButton), not the real plug-in: its down and up events, which
// the game listens to and the example raises with onDown.Invoke() / onUp.Invoke().
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
	public UnityEvent onDown = new UnityEvent();
	public UnityEvent onUp = new UnityEvent();
}
