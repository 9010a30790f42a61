using UnityEngine;
using DG.Tweening;

[RequireComponent( typeof( PlatformerMotor2D ) )]
public class SongokuController2D : MonoBehaviour
{
	private PlatformerMotor2D _motor;
	private bool _enableOneWayPlatforms;
	private bool _oneWayPlatformsAreWalls;
	private bool left;
	private bool right;
	private bool up;
	private bool isJumping;
	private bool isDust;
	private bool _restored = true;
    private bool stopController = false;
	private float jumpHeightCurrent;

	public tk2dSpriteAnimator dust;

	// Use this for initialization
	void Start() {
		// get a reference to our motor; it will always be on the same GameObject as this script thanks to the RequireComponent attribute above
		_motor = GetComponent<PlatformerMotor2D>();
		// Baseline height that ResetJump restores after JumpPop.
		jumpHeightCurrent = _motor.jumpHeight;
	}

	// Here we store off the initial values that we will modify while in the FreedomState.
	private void FreedomStateSave( PlatformerMotor2D motor )
	{
		// Saves only once until the next restore, so repeated calls can't overwrite the original
		// motor settings with already modified ones.
		if( !_restored )
			return;

		_restored = false;
		_enableOneWayPlatforms = _motor.enableOneWayPlatforms;
		_oneWayPlatformsAreWalls = _motor.oneWayPlatformsAreWalls;
	}

	// here we simply restore all the values to the state they were when we started freedom mode
	private void FreedomStateRestore( PlatformerMotor2D motor )
	{
		if( _restored )
			return;

		_restored = true;
		_motor.enableOneWayPlatforms = _enableOneWayPlatforms;
		_motor.oneWayPlatformsAreWalls = _oneWayPlatformsAreWalls;
	}

	// the Update loop contains a very simple example of moving the character around and controlling the animation
	void Update() {
        if(ControllerManager.GetSongoku().isSaiyan || ControllerManager.GetSongoku().isDie){
            return;
        }
        
		if( _motor.motorState != PlatformerMotor2D.MotorState.FreedomState ) {
			// Runs every frame outside FreedomState but does nothing unless a save is pending.
			FreedomStateRestore(_motor);
		}

		// handle jump input
		if( Input.GetKeyDown( KeyCode.UpArrow ) || up ) {
			// isJumping latches, so holding the button or key calls Jump once; it clears on key
			// release or JumpUp.
			if (!isJumping) {
				isJumping = true;
				_motor.Jump();
				_motor.DisableRestrictedArea ();
			}
		} else if (Input.GetKeyUp( KeyCode.UpArrow )) {
			isJumping = false;
		}

		_motor.jumpingHeld = Input.GetKey( KeyCode.UpArrow ) || up;

		//freedom state override :)
		if( _motor.motorState == PlatformerMotor2D.MotorState.FreedomState ) {
			FreedomStateSave(_motor);
			// 360 degree movement!
			_motor.normalizedXMovement = Input.GetAxis( "Horizontal" );
			_motor.normalizedYMovement = Input.GetAxis( "Vertical" );

		} else {

			// handle momement from horizontal joystick input.
			if( Mathf.Abs( Input.GetAxis( "Horizontal" ) ) > 0.5f && !stopController) {
				_motor.normalizedXMovement = Input.GetAxis( "Horizontal" );
			} else { 
				_motor.normalizedXMovement = 0;
			}

			// Button flags and arrow presses override the joystick value set above.
			if( left || Input.GetKeyDown( KeyCode.LeftArrow ) ) {
				_motor.normalizedXMovement = -1;
			} else if( right || Input.GetKeyDown( KeyCode.RightArrow ) ) {
				_motor.normalizedXMovement = 1;
			} 

			//tạo dust
			if(_motor.motorState == PlatformerMotor2D.MotorState.Jumping){
				isDust = true;
			}

			// isDust is armed while Jumping, so the first Running frame after a jump plays a
			// single landing puff, hidden again after 0.33 seconds.
			if(_motor.motorState == PlatformerMotor2D.MotorState.Running && isDust){
				dust.gameObject.SetActive(true);
				dust.Play();
				Sequence dustSeque = DOTween.Sequence();
				dustSeque.AppendInterval(0.33f).AppendCallback(delegate() {
					dust.StopAndResetFrame();
					dust.gameObject.SetActive(false);
				});
				isDust = false;
			}
			
		}
	}

	public void MoveLeft() {
        if (stopController) {
            return;
        }

        right = false;
        left = true;
    }

    public void MoveLeftUp() {
        if (stopController){
            return;
        }

        left = false;
    }

    public void MoveRight() {
        if (stopController) {
            return;
        }

        left = false;
        right = true;
    }

    public void MoveRightUp() {
        if (stopController) {
            return;
        }

        right = false;
    }

    public void Jump() {
        if (stopController) {
            return;
        }
        Torronor.SoundManager.Instance.PlaySound ("Cha_Jump_01");

        up = true;
    }

    public void JumpUp() {
        if (stopController) {
            return;
        }

        up = false;
        isJumping = false;
    }

    /// <summary>
    /// Only the movement flags are cleared; the jump flag keeps its value.
    /// </summary>
    public void StopController() {
        stopController = true;
        _motor.normalizedXMovement = 0;
        left = false;
        right = false;
    }

    public void RunController() {
        stopController = false;
    }

    /// <summary>
    /// The height is changed even while the controller is stopped, and then Jump does nothing; it
    /// stays until ResetJump.
    /// </summary>
    public void JumpPop(float jumpHeight) {
    	_motor.jumpHeight = jumpHeight;
    	Jump ();
	}

    public void ResetJump() {
    	JumpUp ();
    	_motor.jumpHeight = jumpHeightCurrent;
    }
}
