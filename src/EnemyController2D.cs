/*
 * Turns the left, right and jump flags set by the enemy AI into PlatformerMotor2D input each
 * frame, with IsWalk as a stop switch and a ground speed multiplier. While the motor is in
 * FreedomState it forwards the Horizontal and Vertical input axes instead and saves the one-way
 * platform settings, restoring them once it leaves that state.
 */
using UnityEngine;

/// <summary>
/// Control Input Parameter
/// </summary>
[RequireComponent(typeof(PlatformerMotor2D))]
public class EnemyController2D : MonoBehaviour
{
	
	PlatformerMotor2D _motor;
	bool _enableOneWayPlatforms;
	bool _oneWayPlatformsAreWalls;
	
	[HideInInspector]
	public bool IsWalk = true;
	private bool left;
	private bool right;
    private bool up;
    private bool stopController;
    private bool _restored = true;
    private float currentSpeedWalk;
    private bool isJumping = false;

    /// <summary>
    /// -1 walking left, 1 walking right, 0 standing, as Update sets the motor.
    /// </summary>
    public int direction
    {
        // Left wins when both flags are set, matching Update.
        get { return left && IsWalk ? -1 : right && IsWalk ? 1 : 0; }
    }
 
	void Start()
	{
		_motor = GetComponent<PlatformerMotor2D>();
        currentSpeedWalk = _motor.groundSpeed;
	}
	
	void FreedomStateRestore(PlatformerMotor2D motor)
	{
		// _restored is true when nothing is saved, so settings are written back once per
		// FreedomState stay.
		if (_restored)
			return;
		
		_restored = true;
		_motor.enableOneWayPlatforms = _enableOneWayPlatforms;
		_motor.oneWayPlatformsAreWalls = _oneWayPlatformsAreWalls;
	}
    //Input to do nothing when face wall(revert)
    void Update()
	{
		if (_motor.motorState != PlatformerMotor2D.MotorState.FreedomState)
			FreedomStateRestore(_motor);
		
		if (_motor.motorState == PlatformerMotor2D.MotorState.FreedomState)
		{
			// The one-way platform settings are saved on entering, for FreedomStateRestore.
			if (_restored)
			{
				_restored = false;
				_enableOneWayPlatforms = _motor.enableOneWayPlatforms;
				_oneWayPlatformsAreWalls = _motor.oneWayPlatformsAreWalls;
			}
			_motor.normalizedXMovement = Input.GetAxis("Horizontal");
			_motor.normalizedYMovement = Input.GetAxis("Vertical");

			return;
		}

        //Jump or not
        if (up && _motor.motorState != PlatformerMotor2D.MotorState.Jumping && !isJumping)
        {
            // isJumping blocks further jumps until JumpUp clears both flags.
            isJumping = true;
            _motor.Jump();
            _motor.DisableRestrictedArea();
        }
    
		if (left && IsWalk)
		{
			_motor.normalizedXMovement = -1;
		}
		else if (right && IsWalk)
		{
			_motor.normalizedXMovement = 1;
		}
		else
		{
			 _motor.normalizedXMovement = 0;
		}  
        

	}

    public void StopWalk()
    {
        IsWalk = false;
    }
    public void ResetWalk()
    {
        left = false;
        right = false;
    }

    public void Walk()
    {
        IsWalk = true;
    }
    public void RevertWalk()
    {
        // Swaps the direction; with neither flag set nothing changes, and IsWalk is untouched.
        if(left)
        {
            right = true;
            left = false;
        }
        else if(right)
        {
            right = false;
            left = true;
        }
    }

	public void MoveLeft()
	{
		left = true;
	}
	public void MoveRight()
	{
		right = true;
	}

    public void Jump()
    {
        up = true;
    }
    public void JumpUp()
    {
        isJumping = false;
        up = false;
    }


    public void MoveFast(float speed)
    {
        // Scales the ground speed read in Start, so repeated calls do not compound: base 4 with
        // speed 2 gives 8 every time.
        _motor.groundSpeed = currentSpeedWalk * speed;
    }
    public void ResetMoveFast()
    {
        _motor.groundSpeed = currentSpeedWalk;

    }
}
