using UnityEngine;

public class PanelSwipe : MonoBehaviour
{
    // Use this for initialization

    float speed = 0.1f;
    public GameObject lavels;
    public GameObject arrowBtnRight;
    public GameObject arrowBtnLeft;
    Vector2 touchPos = new Vector2();
    public static bool disableTouch = false;   

    /// <summary>
    /// Parking mode freezes the panel, with zero speed and no right arrow.
    /// </summary>
    void Start()
    {
        //if mode is parking then panel will not move by swiping
        if (PlayerPrefs.GetString("Mode") == "parkingMode")
        {
            speed = 0f;
            arrowBtnRight.SetActive(false);
        }
        else
        {
            speed = 0.04f;
            arrowBtnRight.SetActive(true);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only one-on-one mode reacts to touches; in other modes only the Start setup applies.
        if (PlayerPrefs.GetString("Mode") == "oneOnOneMode")
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // Stays true from the first drag frame until the finger lifts.
                disableTouch = true;
                Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
                // Moves the panel 0.04 units per pixel of finger movement.
                transform.Translate(deltaPos.x * speed, 0, 0);
            }
            else
            {
                //end of lists then lists stay there no further moving, left button and right button of the list display according to last position of lists 

                if (lavels.transform.localPosition.x < -18.6f)
                {
                    arrowBtnRight.SetActive(false);
                    arrowBtnLeft.SetActive(true);
                  lavels.transform.localPosition = Vector3.Lerp(lavels.transform.localPosition, new Vector3(-18.5f, lavels.transform.localPosition.y, lavels.transform.localPosition.z), 0.1f);
                }
                else if (lavels.transform.localPosition.x > -3.34f)
                {
                    arrowBtnRight.SetActive(true);
                    arrowBtnLeft.SetActive(false);
                   lavels.transform.localPosition = Vector3.Lerp(lavels.transform.localPosition, new Vector3(-3.4f, lavels.transform.localPosition.y, lavels.transform.localPosition.z), 0.1f);

                }
            }
            if(Input.touchCount>0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    disableTouch = false;
                }
            }
        }
    }
}
