/*
 * Thrown projectile aimed at the player: Init fades it in, tags its ammo type and death name, and
 * pushes it toward the player's position. Update spins it, and FixedUpdate returns it to the
 * object pool once it leaves the main camera's view.
 */
using UnityEngine;

public class Puzzle : EnemyAmmo
{
    public BoxCollider2D colider;
    public SpriteRenderer sprite;
    public Rigidbody2D _rigidbody2D;
    public Animator animator;
    float m_fSpeed = 6.0f;

    public void Init(Vector2 StartPos, Vector2 PlayerPos)
    {
        sprite.color = new Color(1, 1, 1, 0);
        LeanTween.alpha(gameObject, 1, 0.2f);
        colider.enabled = true;
        transform.position = new Vector3(StartPos.x, StartPos.y);
        m_Type = EnemyAmmoType.FIRE;
        m_DieScrName = "Jigsaw";

        // Integer Random.Range excludes 2, so each case has even odds; case 1 pushes 1.5 times
        // harder (600 against 400).
        switch (Random.Range(0, 2))
        {
            case 0:
                animator.Play("puzzle_idle0");
                _rigidbody2D.AddForce((PlayerPos - StartPos).normalized * 400);
                break;

            case 1:
                animator.Play("puzzle_idle1");
                _rigidbody2D.AddForce((PlayerPos - StartPos).normalized * 600);
                break;

        }
    }

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 400 * Time.deltaTime));
    }

    void FixedUpdate()
    {
        Vector3 pos = MonoSingleton<GameManager>.Instance.GetMainCamera().WorldToViewportPoint(transform.position);
        // Viewport x or y outside 0..1, or z below 0 (behind the camera), counts as off-screen.
        if (!(pos.x >= 0.0f && pos.x <= 1.0f && pos.y >= 0.0f && pos.y <= 1.0f && pos.z >= 0.0f))
        {
            colider.enabled = false;
            Destroy();
        }
    }

    public override void Destroy()
    {
        MonoSingleton<ObjectPool>.Instance.Release<Puzzle>(gameObject);
    }
}
