/*
 * Pooled projectile: Init places it and pushes it upward with a force of 400, and each physics
 * step returns it to ObjectPool once it leaves the view.
 */
using UnityEngine;

public class Cross : MonoBehaviour
{
    Rigidbody2D m_RigidBody;
    // Use this for initialization
    void Start()
    {

    }

    public void Init(Vector2 Pos)
    {
        gameObject.transform.position = Pos;
        m_RigidBody = GetComponent<Rigidbody2D>();
        m_RigidBody.AddForce(Vector2.up * 400f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        Vector3 vec = MonoSingleton<GameManager>.Instance.GetMainCamera().WorldToViewportPoint(transform.position);
        // The top limit of 1.5 lets it rise half a screen above the view before release; z below 0
        // means it is behind the camera.
        if (vec.x < 0 || vec.x > 1 || vec.y < 0 || vec.y > 1.5 || vec.z < 0)
            Destroy();
    }

    public void Destroy()
    {
        MonoSingleton<ObjectPool>.Instance.Release<Cross>(gameObject);
    }
}
