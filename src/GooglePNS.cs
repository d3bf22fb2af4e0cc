using UnityEngine;
using System.Text;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Registers the device with GCM, then sends the registration id to host as a query string.
/// </summary>
public class GooglePNS : MonoBehaviour 
{
	//Build your 'register' URL here
	//Need Device ID, Application ID, PNS Environment String, Application Version
	private const string host = "pns.example/android_devices/add";
	private const string pnsID = "YOUR_PNS_APP_ID";
	private const string pnsEnvironment = "production";
	private const string pnsAppVersion = "1.0";
	
	private string regURL;
	
	// Use this for initialization
	void Start () 
	{
		//You will also need to get the registration notification delegate function
		GoogleCloudMessagingManager.notificationReceivedEvent +=  this.onNotificationReceived;
		GoogleCloudMessagingManager.registrationSucceededEvent += this.onRegistrationReceived;
		
		//Was application opened by notification?
		GoogleCloudMessaging.checkForNotifications();
		
		//Request registration, pass in your Google Product ID
		GoogleCloudMessaging.register("YOUR_GCM_SENDER_ID");
	}

	void OnApplicationFocus(bool focus) 
	{
		// Runs only when focus is lost.
		if(focus != true){
				//You will also need to get the registration notification delegate function
				// (removed first, so the handlers are never subscribed twice)
				GoogleCloudMessagingManager.notificationReceivedEvent -=  this.onNotificationReceived;
				GoogleCloudMessagingManager.registrationSucceededEvent -= this.onRegistrationReceived;
				GoogleCloudMessagingManager.notificationReceivedEvent +=  this.onNotificationReceived;
				GoogleCloudMessagingManager.registrationSucceededEvent += this.onRegistrationReceived;
				
				//Was application opened by notification?
				GoogleCloudMessaging.checkForNotifications();

				Debug.Log("On App Focus PNS");
			}
	}

	
	void OnDestroy()
	{
		GoogleCloudMessagingManager.notificationReceivedEvent -=  this.onNotificationReceived;
		GoogleCloudMessagingManager.registrationSucceededEvent -= this.onRegistrationReceived;
	}

	void onNotificationReceived( Dictionary<string, object> jsonDict)
	{
		Debug.Log("JSONDict: " + jsonDict);
		// The indexer throws if "badge" or "open_url" is missing, and int.Parse throws on a
		// non-integer badge.
		int badge = int.Parse(jsonDict["badge"].ToString());
		string sURL = jsonDict["open_url"].ToString();
		
		Debug.Log("Badge: " + badge + " URL: " + sURL);
		
		// An empty open_url skips opening a page, but the badge is still handled.
		if(!String.IsNullOrEmpty(sURL))
		{	
			Application.OpenURL(sURL);
		}	
		showBadge(badge);

		badge = 0;
		sURL = String.Empty;

		jsonDict.Clear ();

		// Clears every shown notification once one has been handled.
		GoogleCloudMessaging.cancelAll();

	}
	
	void onRegistrationReceived(string regID)
	{
		
		// Values are escaped, giving for example
		// "?registration_id=<id>&app_id=<id>&app_version=1.0&apns_env=production".
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("?registration_id={0}", WWW.EscapeURL(regID));
		sb.AppendFormat("&app_id={0}", WWW.EscapeURL(pnsID));
		sb.AppendFormat("&app_version={0}", WWW.EscapeURL(pnsAppVersion));
		sb.AppendFormat("&apns_env={0}", WWW.EscapeURL(pnsEnvironment));
		regURL = sb.ToString();
		
		// Started by name, so the string must match the method name exactly.
		StartCoroutine("RegDeviceForPush");
	}	
	
	IEnumerator RegDeviceForPush()
	{
		// The query string goes both in the URL and as the body. Passing a body makes WWW send a
		// POST.
		WWW w = new WWW("http://" + host + regURL, System.Text.Encoding.UTF8.GetBytes(regURL));
		yield return w;
		
	}
	
	void showBadge(int badge)
	{
		if(badge > 0)
		{

		}
	}
	// Update is called once per frame
	void Update () 
	{	
	}

}
