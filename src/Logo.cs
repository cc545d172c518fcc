using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Logo : MonoBehaviour
{
		// Use this for initialization
		void Awake ()
		{
				AdSDKHelper.Instance.initIAP (AdSDKHelper.MarketType.GooglePlay, AdSDKParams.SKUs);
		}
		void Start ()
		{
				// The last score is cleared at launch, so the menu shows 0 until a round has been
				// played.
				PlayerPrefs.DeleteKey ("Score");
				StartCoroutine (ShowTime ());
		}


	
		// Update is called once per frame
		void Update ()
		{
		
		
		}
		IEnumerator ShowTime ()
		{
				// The logo stays up for 3.5 seconds before the menu scene (index 1) loads.
				yield return new WaitForSeconds (3.50f);
				Application.LoadLevel (1);
		}
}
