/*
 * Closes the mode select help, showing the mode buttons and star total again, the same state
 * ModeSelectHelp's toggle returns to.
 */
using UnityEngine;

public class ModeSelectHelpClose : MonoBehaviour
{
    public GameObject Modes;

    public GameObject Help;

    public GameObject TotalStars;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void CloseHelp()
    {
        this.Modes.SetActive(true);
        this.Help.SetActive(false);
        this.TotalStars.SetActive(true);
    }
}
