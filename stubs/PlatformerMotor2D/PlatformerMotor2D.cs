// Stand-in for the PC2D platformer motor (PlatformerMotor2D), not the real plug-in: no collisions; in
// FixedUpdate it moves its transform by normalizedXMovement * groundSpeed per second, and Jump() rises
// jumpHeight on a parabola and falls back to the height it left the ground at.
using UnityEngine;

public class PlatformerMotor2D : MonoBehaviour
{
	public enum MotorState { OnGround, Jumping, Falling, FallingFast, FreedomState, Running }

	const float Gravity = 25f;

	public float groundSpeed = 8f;
	public float jumpHeight = 1.5f;
	public bool jumpingHeld;
	public bool enableOneWayPlatforms = true;
	public bool oneWayPlatformsAreWalls;
	public float normalizedXMovement;
	public float normalizedYMovement;

	public MotorState motorState { get; private set; }
	public Vector2 velocity { get; private set; }

	bool airborne;
	float groundY, speedY;

	public void Jump()
	{
		if (airborne) return;
		airborne = true;
		groundY = transform.position.y;
		speedY = (float)System.Math.Sqrt(2 * Gravity * jumpHeight);
		motorState = MotorState.Jumping;
	}

	public void DisableRestrictedArea() { }

	void FixedUpdate()
	{
		float dt = Time.fixedDeltaTime;
		float speedX = normalizedXMovement * groundSpeed;
		Vector3 p = transform.position;
		p.x += speedX * dt;
		if (airborne)
		{
			float before = speedY;
			speedY -= Gravity * dt;
			p.y += (before + speedY) / 2 * dt;
			if (speedY <= 0 && p.y <= groundY)
			{
				p.y = groundY;
				speedY = 0;
				airborne = false;
			}
		}
		transform.position = p;
		velocity = new Vector2(speedX, speedY);
		if (airborne) motorState = speedY > 0 ? MotorState.Jumping : MotorState.Falling;
		else motorState = speedX != 0 ? MotorState.Running : MotorState.OnGround;
	}
}
