/*
 * Drives an enemy that drops in facing the player, lands, then charges sideways for a limited
 * time. ChaseStatus goes from START to CHASING on the first collision. It goes from CHASING to
 * CHASEEND when the two-second m_LifeTime runs out. The timeout, AttackSuccess and DieProcess each
 * start the one-second dissolve, after which the enemy leaves the monster list and returns to the
 * ObjectPool. It never adds score itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mimic : Enemy
{
    public Direction m_Dir;
    public ChaseStatus m_Status;
    public float m_LifeTime;

    void Start()
    {

    }

    void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();

        m_animator = GetComponent<Animator>();
    }
    public override void InitEnemy(Direction Dir)
    {
        InitEnemy(TypeSize.BIG, Dir, false, new Vector2(0, 0));
    }
    public void InitEnemy(TypeSize type, Direction Dir,bool bPosOverride, Vector3 PosOverride)
    {
        if (bPosOverride)
        {
            transform.position = PosOverride;
        }
        else
        {
            transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 5, 1);
        }
        transform.localScale = new Vector3(1, 1, 1);

        // Faces toward the player's x and later charges toward it. If both x values are equal,
        // neither branch runs and m_Dir keeps whatever value the field already held.
        if(MonoSingleton<GameManager>.Instance.m_Player.transform.position.x < transform.position.x)
        {
            m_Dir = Direction.LEFT;
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else if(MonoSingleton<GameManager>.Instance.m_Player.transform.position.x > transform.position.x)
        {
            m_Dir = Direction.RIGHT;
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }



        m_oldPosX = transform.position.x;

        m_EnemyScore = 50;
        m_Alive = true;

        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1, 1, 1, 1);

        m_Status = ChaseStatus.START;

        m_DieScrName = "Mimic";

        m_animator.Play("idle");
    }

    void FixedUpdate()
    {
    }

    void Update()
    {
        // The countdown starts only after landing, so the charge lasts two seconds from the first
        // contact.
        if (m_Status == ChaseStatus.CHASING)
        {
            m_LifeTime -= Time.deltaTime;
            if (m_LifeTime <= 0)
            {
                m_Status = ChaseStatus.CHASEEND;
                m_Alive = false;
                StartCoroutine(DeadProcess());
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only the first contact counts; later collisions leave the status unchanged.
        if (m_Status == ChaseStatus.START)
        {
            m_LifeTime = 2.0f;
            m_Status = ChaseStatus.CHASING;
            StartCoroutine(DropWait());
        }
    }
    IEnumerator DropWait()
    {
        // Waits half a second plus one frame after landing before pushing.
        yield return new WaitForSeconds(0.5f);
        yield return null;

        if (m_Dir == Direction.LEFT)
        {
            // One AddForce call with the default force mode acts for a single physics step, so
            // this is a one-off push of 400 toward the player, not a steady drive.
            _rigidbody2D.AddForce(Vector2.left * 400);
            m_animator.Play("walk");
        }
        else
        {
            _rigidbody2D.AddForce(Vector2.right * 400);
            m_animator.Play("walk");
        }
    }
    public void AttackSuccess()
    {
        // Ends the enemy only while it is still dropping or charging; after CHASEEND this call
        // does nothing.
        if (m_Status == ChaseStatus.CHASING || m_Status == ChaseStatus.START)
        {
            m_Alive = false;

            StartCoroutine(DeadProcess());
        }
    }

    public override void DieProcess(ref Collider2D col, int hit)
    {
        m_Alive = false;
        // The values 0 to 10 out of 0 to 99 give an 11% chance of a Cross.
        int Percent = Random.Range(0, 100);
        if (Percent <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        StartCoroutine(DeadProcess());
    }
    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Mimic>(this.gameObject);
    }
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0;
        // Raises the dissolve amount at 1 per second, clamped at 1, and pools the enemy once it is
        // full.
        while (fValue < 1.0f)
        {
            fValue += 1.0f * Time.deltaTime;
            if (fValue > 1)
                fValue = 1;

            m_DeadEffect.Destroyed = fValue;
            yield return null;
        }
        Destroy();

        yield return null;
    }
}
