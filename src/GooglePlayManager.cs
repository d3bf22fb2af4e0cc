/*
 * Keeps Google Play Games sign-in, a stored AutoSignIn flag and two buttons in step. On start it
 * turns off the service's toasts and, when the flag is 1 and nobody is signed in, authenticates
 * and listens once for the outcome. SignIn and SignOut change both the session and the flag, but
 * only with network access.
 */
using UnityEngine;

public class GooglePlayManager : MonoBehaviour
{
	public GameObject SignInButton;
	public GameObject SignOutButton;

	void Start () {
		Debug.Log("start GPG");
		PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.NONE, 0);
        PlayGameServices.setAchievementToastSettings(GPGToastPlacement.NONE, 0);

		// A default of 0 means a first run never signs in by itself; only a SignIn call sets the
		// flag to 1.
		if(PlayerPrefs.GetInt("AutoSignIn",0)==1 && !PlayGameServices.isSignedIn())
		{
			PlayGameServices.authenticate();

		// add some listeners to track
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        	GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(SignInButton != null && SignOutButton != null)
		{
			if(PlayGameServices.isSignedIn())
			{
				SignInButton.SetActive(false);
				SignOutButton.SetActive(true);
			}
			else
			{
				SignInButton.SetActive(true);
				SignOutButton.SetActive(false);
			}
		}
	}

	public void SignIn()
	{
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			FlurryHelper.LogEvent("Google Sign In");
			PlayGameServices.authenticate();
			// The flag is saved before the result is known, so a failed sign-in is tried again on
			// the next start.
			PlayerPrefs.SetInt("AutoSignIn",1);
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}
	
	public void SignOut()
	{
		if(Application.internetReachability!=NetworkReachability.NotReachable)
		{
			PlayGameServices.signOut();
			PlayerPrefs.SetInt("AutoSignIn",0);
		}
		else
		{
			ExitPause.NoNetworkpopup();
		}
	}

	private void authenticationSucceededEvent( string param )
    {
        // Both handlers remove both listeners, so each subscription made in Start fires at most
        // once.
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        Debug.Log( "authenticationSucceededEvent: " + param );
    }


    private void authenticationFailedEvent( string error )
    {
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        Debug.Log( "authenticationFailedEvent: " + error );
    }
}
