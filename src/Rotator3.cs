using UnityEngine;

/// <summary>
/// Touch steering wheel. Finger rotation around the wheel centre accumulates into angleSum, which
/// is clamped to ±270 degrees and applied as the z rotation.
/// </summary>
public class Rotator3 : MonoBehaviour
{
    private const int rotAngle = 270; // maximum rotation angle of steering wheel
    private const float ONE_UPON_ROTANGLE = 1.0f / rotAngle;

    private float firstAngle = 0;
    private float myFirstAngle;
    private float previousAngle = 0;
    private float angleSum = 0;

    private Transform myTransform;

    private bool stoppedBlinking = false;
    public static bool RemoveSteeringControl = false;
    public static float anglerotate = 0; // the applied angleSum; MobileCarController steers by it

    private Camera HUDCam; 

    // Use this for initialization
    void Start()
    {
        HUDCam = GameObject.Find("HUDCamera").camera;
        myTransform = transform;
        // Sampled every 0.1 s rather than every frame.
        InvokeRepeating("CheckWheel", 0.1f, 0.1f);
    }

    void CheckWheel()
    {
        if (!RemoveSteeringControl)
        {   // if remove steeringControl is false, then only calculate steering.

            RaycastHit hit;
            Touch touchInfo;
            //finding weather touch occurs on the image attached to the script or anywhere else
            if (isGameObjectTouched(name, out touchInfo, out hit))
            {
                //if distance of touched point from center of image is greater than 0.02 then only steering will turn
                if (Vector3.Distance(hit.point, myTransform.position) > 0.02f)
                {
                    // A firstAngle of 0 means no grab is in progress. The first sample only
                    // records the start angles.
                    if (firstAngle == 0)
                    {
                        myFirstAngle = myTransform.eulerAngles.z;
                        // Atan2(x, y) is measured clockwise from up and ranges over ±180. Adding
                        // 360 and taking the remainder maps it to 0 to 360, so -90 becomes 270.
                        firstAngle = Mathf.Atan2(hit.point.x - myTransform.position.x, hit.point.y - myTransform.position.y) * Mathf.Rad2Deg;
                        previousAngle = (360 + firstAngle) % 360;
                    }
                    else
                    {
                        float currentAngle = (360 + Mathf.Atan2(hit.point.x - myTransform.position.x, hit.point.y - myTransform.position.y) * Mathf.Rad2Deg) % 360;
                        // A jump of more than 300 degrees counts as crossing 0/360. For example,
                        // going from 350 to 10 gives a difference of -340, so 20 is added, and
                        // going from 10 to 350 gives 340, so 20 is taken away.
                        if (Mathf.Abs(currentAngle - previousAngle) > 300)
                        {
                            if (currentAngle - previousAngle < 0)
                            {
                                angleSum += 360 + currentAngle - previousAngle;
                            }
                            else
                            {
                                angleSum += currentAngle - previousAngle - 360;
                            }
                        }
                        else
                        {
                            angleSum += currentAngle - previousAngle;
                        }

                        angleSum = Mathf.Clamp(angleSum, -rotAngle, rotAngle);
                        previousAngle = currentAngle;
                    }
                }
            }
            else
            {
                firstAngle = 0;
                previousAngle = 0;
                // On release the wheel stays where it was let go; only a leftover under 1 degree
                // snaps to 0.
                if (Mathf.Abs(angleSum) < 1)
                {
                    angleSum = 0;
                }
            }
            // Negated because the touch angle grows clockwise.
            myTransform.eulerAngles = new Vector3(0, 0, -angleSum);
            anglerotate = angleSum;
        }       
    }

    /// <summary>
    /// Returns the first touch whose ray from the HUD camera lands on a collider with this name.
    /// Only the nearest hit per touch is checked, so anything in front of the wheel blocks it.
    /// </summary>
    private bool isGameObjectTouched(string objName, out Touch touchInfo, out RaycastHit hitInfo)
    {
        int totalTouch = Input.touchCount;
        for (int i = 0; i < totalTouch; i++)
        {
            Touch currentTouch = Input.GetTouch(i);
            Vector2 touchPos = currentTouch.position;

            Ray ray = HUDCam.ScreenPointToRay(touchPos);
            RaycastHit rayHitInfo;
            if (Physics.Raycast(ray, out rayHitInfo))
            {

                if (rayHitInfo.collider.gameObject.name == objName)
                {
                    touchInfo = currentTouch;
                    hitInfo = rayHitInfo;
                    return true;
                }
            }
        }
        touchInfo = new Touch();
        hitInfo = new RaycastHit();

        return false;
    }

   

}
