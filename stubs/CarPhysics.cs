// Stand-in for the car-physics package the scripts extend (CarController, Drivetrain,
// AerodynamicResistance, AxisCarController, CarCameras): a plain kinematic car, no wheels or forces.
using System;
using UnityEngine;

// Each frame while enabled: GetInput, gear clamped to 0..6 (0 reverse, 1 neutral, 2 and up
// forward), then speed (m/s, signed, exactly 0 at rest) moves the car along its heading on the x/z
// plane and steering turns its y rotation in proportion to speed. Needs a Drivetrain on its object.
public abstract class CarController : MonoBehaviour
{
	public Drivetrain drivetrain;
	public float throttle, brake, steering, speed;
	public float acceleration = 4f, braking = 8f, rolling = 1f, maxSpeed = 15f, turnRate = 4f; // turnRate: degrees/s per m/s at full steer

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out int targetGear);

	protected void Update()
	{
		if (drivetrain == null) drivetrain = GetComponent<Drivetrain>();
		float handbrake, clutch; int gear;
		GetInput(out throttle, out brake, out steering, out handbrake, out clutch, out gear);
		drivetrain.gear = Math.Clamp(gear, 0, 6);
		float dt = Time.deltaTime;
		float dir = drivetrain.gear == 0 ? -1f : drivetrain.gear == 1 ? 0f : 1f;
		speed = Math.Clamp(speed + dir * throttle * acceleration * dt, -maxSpeed, maxSpeed);
		float slow = (brake * braking + rolling) * dt;
		speed = Math.Abs(speed) <= slow ? 0f : speed - Math.Sign(speed) * slow;
		Vector3 heading = transform.forward;
		heading.y = 0f;
		transform.position += heading.normalized * (speed * dt);
		transform.Rotate(0f, steering * turnRate * speed * dt, 0f);
	}
}

// gear: 0 reverse, 1 neutral, 2..6 forward; starts in 2 so a throttle press drives forward.
public class Drivetrain : MonoBehaviour
{
	public int gear = 2;
}

// dragForce = coefficient * speed² of the CarController on the same object, 0 at rest.
public class AerodynamicResistance : MonoBehaviour
{
	public float dragForce, coefficient = 1f;

	void Update()
	{
		CarController car = GetComponent<CarController>();
		if (car != null) dragForce = coefficient * car.speed * car.speed;
	}
}

// Axis "Horizontal" steers; "Vertical" above 0 is throttle, below 0 brake; the gear stays.
public class AxisCarController : CarController
{
	protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out int targetGear)
	{
		float v = Input.GetAxis("Vertical");
		throttleInput = Math.Max(v, 0f);
		brakeInput = Math.Max(-v, 0f);
		steerInput = Input.GetAxis("Horizontal");
		handbrakeInput = clutchInput = 0f;
		targetGear = drivetrain.gear;
	}
}

// Follows target each frame: yawAngle (degrees, 0 behind) is added to the target's heading and
// eased in at rotationDamping per second; pitchAngle below 0 raises the camera; then it looks at
// the target. view (set by SetCamera) is the current view: 0 at distance, 1 at distance / 2,
// 2 at distance / 3. i is the caller's view counter.
public class CarCameras : MonoBehaviour
{
	public Transform target;
	public float distance = 22f, height = 7f, yawAngle, pitchAngle = -6f, rotationDamping = 3f;
	public int i, view;
	float yaw;

	public void SetCamera(int n) { view = n; }

	void Update()
	{
		if (target == null) return;
		float d = ((target.eulerAngles.y + yawAngle - yaw) % 360f + 540f) % 360f - 180f;
		yaw += d * Math.Min(1f, rotationDamping * Time.deltaTime);
		Vector3 back = Quaternion.Euler(-pitchAngle, yaw, 0f) * new Vector3(0f, 0f, -distance / (view + 1));
		transform.position = target.position + back + new Vector3(0f, height, 0f);
		transform.rotation = Quaternion.LookRotation(target.position - transform.position);
	}
}
