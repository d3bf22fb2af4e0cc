/*
 * When the static rotate flag is on, swings the chase camera's yaw between 0 and 180 based on the
 * car's gear and drag force. AutoCamSetting sets the flag, and Start seeds it from the "AutoCam"
 * preference.
 */
using UnityEngine;

public class DefaultCamRotator : MonoBehaviour 
{
	public MobileCarController carController;
	public CarCameras MainCamera;
	public AerodynamicResistance force;
	public Drivetrain driveTrain;
	public static bool rotate;
	
	void Start () 
	{
		carController = GetComponent<MobileCarController>();
		force = GetComponent<AerodynamicResistance>();
		driveTrain = GetComponent<Drivetrain>();
		MainCamera =	Camera.main.GetComponent<CarCameras>();
		rotate = PlayerPrefs.GetInt("AutoCam",1)==1?true:false;
	}

	void Update()
	{
		if(rotate)
		{
			// Acts only when yaw is exactly 0 or 180, or in scene lvl21, so a yaw set elsewhere to
			// another angle is left alone; gear 1 changes nothing.
			if(MainCamera.yawAngle == 0 || MainCamera.yawAngle == 180 || Application.loadedLevelName == "lvl21")
			{
				if(driveTrain.gear == 0 && force.dragForce > 4)
				{
					MainCamera.rotationDamping = 5;
					MainCamera.yawAngle = 180;
				}
				else if(driveTrain.gear > 1 && force.dragForce >0.1f)
				{
					MainCamera.yawAngle = 0;
					MainCamera.rotationDamping = 5;
				}
			}
		}
	}
}
