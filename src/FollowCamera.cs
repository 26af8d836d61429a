using UnityEngine;

public class FollowCamera : MonoBehaviour 
{
	private GameObject m_Target;

    public float m_YOffset;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void CameraFollow(GameObject obj)
	{
		m_Target = obj;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Until CameraFollow is called, or after the target is destroyed, the camera stays put.
		if (m_Target)
		{
			// Only x tracks the target; y is the fixed offset and z -10 keeps the camera in front
			// of the 2D scene.
			Vector3 vPosition = new Vector3(0.0f, m_YOffset, -10.0f);

			vPosition.x = m_Target.transform.position.x;

			// Moves a fraction deltaTime*5 of the remaining gap each frame, so it eases in and
			// never overshoots at normal frame rates.
			transform.position = Vector3.Lerp(transform.position, vPosition, Time.deltaTime * 5.0f);
		}
	}
}
