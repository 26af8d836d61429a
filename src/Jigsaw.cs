/*
 * Controls a stationary enemy that hangs at x = ±16.1. When AttackEnd runs it fires a Puzzle at
 * the player, then slides two units outward over half a second and returns to the ObjectPool.
 * DieProcess gives no score or drop; it only plays the one-second dissolve before pooling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jigsaw : Enemy
{
    public Direction m_Dir;
    public float m_LifeTime;

    void Start()
    {

    }

    void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();

        m_animator = GetComponent<Animator>();

        m_MonsterType = 10;
    }
    public override void InitEnemy(Direction Dir)
    {
        // Always uses the automatic placement, since no position override is passed.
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
            // This random point stays only if Dir is neither LEFT nor RIGHT; either side replaces
            // it with a fixed point at y = 6.
            transform.position = new Vector3(Random.Range(-15.0f, 15.0f), -9, 1);
        }

        m_Dir = Dir;

        if (m_Dir == Direction.LEFT)
        {
            transform.position = new Vector3(-16.1f, 6, 1);
            // The left side uses negative scale x, the right side positive.
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else if (m_Dir == Direction.RIGHT)
        {
            transform.position = new Vector3(16.1f, 6, 1);
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }

        m_oldPosX = transform.position.x;

        // Zero gravity keeps it hanging at that point.
        _rigidbody2D.gravityScale = 0;

        m_EnemyScore = 50;
        m_Alive = true;

        // A zero-duration tween restores full opacity at once.
        LeanTween.alpha(this.gameObject, 1.0f, 0.0f );
    }

    void AttackEnd()
    {
        m_Alive = false;

        GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Puzzle>();
        // The Puzzle is aimed from this enemy's position toward the player's current position.
        obj.GetComponent<Puzzle>().Init(transform.position, MonoSingleton<GameManager>.Instance.m_Player.transform.position);

        // Slides further toward the edge it came from; Destroy then removes it from the monster
        // list and pools it.
        if (m_Dir == Direction.LEFT)
        {
            LeanTween.moveX(this.gameObject, transform.position.x - 2, 0.5f).setOnComplete(Destroy);
        }
        else
        {
            LeanTween.moveX(this.gameObject, transform.position.x + 2, 0.5f).setOnComplete(Destroy);
        }
    }
    void FixedUpdate()
    {
    }

    void Update()
    {
    }



    public override void DieProcess(ref Collider2D col, int hit)
    {
        m_Alive = false;

        StartCoroutine(DeadProcess());
    }
    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Jigsaw>(this.gameObject);
    }
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0;
        // Raises the dissolve amount by 1 per second, clamped at 1, so it lasts about one second.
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
