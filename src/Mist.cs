/*
 * Moves a flying enemy across the screen from one edge to the other, bobbing on a sine wave. It
 * returns to the ObjectPool with no score once it reaches the far side. InitEnemy sets the start
 * and end points by direction and turns off gravity. FixedUpdate then moves a base point along the
 * line and offsets the position from it. When killed it adds score, may drop a Cross, and leaves a
 * MistObject cloud before dissolving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mist : Enemy
{
    public Direction m_FlyDirection;
    /// <summary>
    /// Base point of the flight; it moves along the line, and the wave is added on top of it.
    /// </summary>
    public Vector3 m_StartPos;
    public Vector3 m_EndPos;
    public ChaseStatus m_Status;

    public float m_fReloadTime;
    public float m_fDefaultReloadTime = 0.7f;

    void Start()
    {

    }
    public override void InitEnemy(Direction Dir)
    {
        InitEnemy(TypeSize.MID, Dir, false, new Vector2(0, 0));
    }

    void InitEnemy(TypeSize type, Direction Dir,bool bPosOverride, Vector3 PosOverride)
    {
        if (bPosOverride)
        {
            transform.position = PosOverride;
        }
        else
        {
            // Replaced below when Dir is LEFT or RIGHT.
            transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 6, 1);
        }

        m_FlyDirection = Dir;
        float fPosY = 2;

        transform.localScale = new Vector3(1, 1, 1);

        if (m_FlyDirection == Direction.LEFT)
        {
            // Flight runs along y = 2 across 32 units: from x = 16 to -16 for LEFT, and the
            // reverse for RIGHT.
            m_StartPos = transform.position = new Vector3(16, fPosY, 1);
            m_EndPos = new Vector3(-16, fPosY, 1);
        }
        else if (m_FlyDirection == Direction.RIGHT)
        {
            m_StartPos = transform.position = new Vector3(-16, fPosY, 1);
            m_EndPos = new Vector3(16, fPosY, 1);
        }


        m_oldPosX = transform.position.x;

        // Zero gravity, so only the scripted path moves it.
        _rigidbody2D.gravityScale = 0;

        m_EnemyScore = 50;
        m_Alive = true;

        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1, 1, 1, 1);

        m_Status = ChaseStatus.CHASING;

        // Starts the reload timer at the inspector default of 0.7 s.
        m_fReloadTime = m_fDefaultReloadTime;


        m_animator.Play("idle");
    }

    void FixedUpdate()
    {
        if(m_Alive)
        {
            if (m_FlyDirection == Direction.LEFT)
            {
                // Flying left uses positive scale x, flying right negative.
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else if (m_FlyDirection == Direction.RIGHT)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else
            {

            }

            if (m_Status == ChaseStatus.CHASING)
            {
                if (m_FlyDirection == Direction.LEFT)
                {
                    // With no rotation, the base point moves 3 units/s and the sine adds up to 7
                    // units above or below it, so y swings between -5 and 9. A full crossing takes
                    // about 32 / 3 ≈ 10.7 s. Time.time is global, so the wave's phase depends on
                    // when the enemy spawned.
                    m_StartPos += transform.right * -1 * Time.deltaTime * 3;
                    transform.position = m_StartPos + transform.up * Mathf.Sin(Time.time * 1) * 7;

                    if (transform.position.x <= m_EndPos.x)
                    {
                        m_Status = ChaseStatus.CHASEEND;
                    }
                }
                if (m_FlyDirection == Direction.RIGHT)
                {
                    m_StartPos += transform.right * Time.deltaTime * 3;
                    transform.position = m_StartPos + transform.up * Mathf.Sin(Time.time * 1) * 7;

                    if (transform.position.x >= m_EndPos.x)
                    {
                        m_Status = ChaseStatus.CHASEEND;
                    }
                }
            }
            else if (m_Status == ChaseStatus.CHASEEND)
            {
                // Reaching the far side pools it on the next step, without a dissolve.
                Destroy();
            }

            m_oldPosX = transform.position.x;
        }
    }

    void Update()
    {
    }

    public override void DieProcess(ref Collider2D col, int hit)
    {
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, transform.position);
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;
        // 11 of the 100 possible values hit, an 11% chance of a Cross.
        int Percent = Random.Range(0, 100);
        if (Percent <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        // Leaves a mist cloud at the death point, held for 2 seconds by MistObject.Init.
        GameObject obj_mist = MonoSingleton<ObjectPool>.Instance.GetGameObject<MistObject>();
        obj_mist.GetComponent<MistObject>().Init(transform.position, 2);

        StartCoroutine(DeadProcess());
    }
    void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Mist>(this.gameObject);
    }
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;

        float fValue = 0;
        // Raises the dissolve amount at 1 per second, clamped at 1, so pooling comes about one
        // second after death.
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
