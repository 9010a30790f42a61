/*
 * A singleton camera that smooth-damps toward the target minus cameraOffset, in LateUpdate or
 * FixedUpdate as useFixedUpdate selects. It clamps x so the view stays inside the BoxCollider2D of
 * the object tagged CAMERA_POINT. SetTarget must run before the first update, since
 * updateCameraPosition reads target.position.
 */
using Torronor;
using UnityEngine;
using DG.Tweening;

public class SmoothFollow : SingletonGame<SmoothFollow>
{
	[HideInInspector]
	public Transform target;
	public float smoothDampTime = 0.2f;

	[HideInInspector]
	public Transform trans;

	public Vector3 cameraOffset;
	public bool useFixedUpdate = false;
	private Vector3 _smoothDampVelocity;

	private Transform cameraLimit;

	// Camera limit
	private float beginCameraX;
	private float beginCameraY;

	private float sizeX;
	private float sizeY;

	private float cameraWidth;
	private float cameraHeight;

	private float ratioCamera;

	private tk2dCamera camera;
	private Vector3 camPos;

	private bool stopCamera;
	
	void Awake ()
	{
		cameraLimit = GameObject.FindGameObjectWithTag(Tags.CAMERA_POINT).transform;
		trans = gameObject.transform;
		camera = GetComponent<tk2dCamera>();

		// sizeX and beginCameraX hold the right and left edges of the limit box in world x.
		sizeX = cameraLimit.position.x + cameraLimit.GetComponent<BoxCollider2D>().size.x/2;
		beginCameraX = cameraLimit.position.x - cameraLimit.GetComponent<BoxCollider2D>().size.x/2;

		ratioCamera = (float)Screen.width/Screen.height;
		// Half the visible width: orthographic size 5 on a 16:9 screen gives about 8.9 units.
		cameraWidth = camera.CameraSettings.orthographicSize*ratioCamera;
	}

	void LateUpdate ()
	{
		if (!useFixedUpdate) {	
			updateCameraPosition();
		}
	}

	void FixedUpdate ()
	{
		if(useFixedUpdate){
			updateCameraPosition();
		}

	}

	void updateCameraPosition(){
		if(!stopCamera){ 
			Vector3 goalPosition = Vector3.SmoothDamp (trans.position, target.position - cameraOffset, ref _smoothDampVelocity, smoothDampTime);
			goalPosition.z = -10;
			trans.position = goalPosition;
			camPos.x = Mathf.Clamp(trans.position.x,beginCameraX + cameraWidth,sizeX - cameraWidth);
			camPos.y = trans.position.y;
			camPos.z = -10;
			
			
			// The clamp applies only once a view edge reaches a bound; y is never clamped and z
			// stays -10.
			if (trans.position.x - cameraWidth <= beginCameraX ||  trans.position.x + cameraWidth >= sizeX) {
				trans.position = camPos;
			}	
		}
	}	

	public void SetTarget(Transform target){
		// Snaps onto the target's goal first so the camera doesn't sweep across the level.
		trans.position = target.position - cameraOffset;
		this.target = target.transform;
	}

	public void ShakeCamera(float value){
		trans.DOShakePosition(0.5f,value,10,180f,false);
	}

	public void StopCamera(){
		// This class never clears the flag, so the camera stays still after this call.
		stopCamera = true;
	}

	public void ChangeOffsetCameraY(float offsetY){
		cameraOffset.y = offsetY;
	}

}
