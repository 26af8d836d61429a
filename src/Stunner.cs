/*
 * A spinning projectile taken from the object pool. Init fades it in, places it and pushes it
 * toward the player. Update spins it, and FixedUpdate returns it to the pool once it leaves the
 * camera view or falls behind the camera.
 */
using UnityEngine;

public class Stunner : EnemyAmmo
{
    public BoxCollider2D colider;
    public SpriteRenderer sprite;
	public Rigidbody2D _rigidbody2D;

	private float m_fSpeed = 6.0f;

    public void Init(Vector2 StartPos, Vector2 PlayerPos)
    {
        sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        LeanTween.alpha(gameObject, 1.0f, 0.2f);
        colider.enabled = true;
		transform.position = new Vector3(StartPos.x, StartPos.y);

		m_Type = EnemyAmmoType.FIRE;
		m_DieScrName = "Dokebi";

		// A single force of 400 along the unit direction to the player means its speed does not
		// depend on distance.
		_rigidbody2D.AddForce((PlayerPos - StartPos).normalized * 400.0f);
    }
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(new Vector3(0.0f, 0.0f, 400.0f * Time.deltaTime));
	}

	void FixedUpdate()
	{
		Vector3 viewportPoint = GameManager.Instance.GetMainCamera().WorldToViewportPoint(this.transform.position);
		if (viewportPoint.x < 0.0f || viewportPoint.x > 1.0f || viewportPoint.y < 0.0f || viewportPoint.y > 1.0f || viewportPoint.z < 0.0f)
		{
            colider.enabled = false;
			Destroy ();
		}
	}

	override
    public void Destroy()
	{
		ObjectPool.Instance.Release<Stunner>(this.gameObject);
	}
}
