using UnityEngine;

public class FollowScript : MonoBehaviour {


	public GameObject TrackObject;
	public Vector3 Offset;

	
	// Update is called once per frame
	void Update () {
		
		if(TrackObject != null )
			gameObject.transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset ;
	}
} 
