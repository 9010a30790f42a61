/*
 * Pops up a clipped bar for 0.5 s showing hp/maxHP; 30 of 120 clips it to a width of 0.25.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyHPBar : MonoBehaviour {

	public GameObject barMain;
	public tk2dClippedSprite barChild;
	private Rect rect;

	void Start () {
		rect = new Rect(0,0,1,1);
	}
	
	public void Show(float hp , float maxHP){
		// While the bar is showing, later calls are ignored, so its width waits until it hides.
		if(!barMain.activeSelf){
			barMain.SetActive(true);
			DOTween.Sequence().AppendInterval(0.5f).AppendCallback(()=>{
				Hide();
			});
			rect.width = hp/maxHP;
			barChild.ClipRect = rect;
		}
	}

	public void Hide(){
		barMain.SetActive(false);
	}
}
