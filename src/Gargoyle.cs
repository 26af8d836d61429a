/*
 * Runs a pooled flying enemy that crosses the screen at one of three heights and takes several
 * hits before it dies. InitEnemy places it at one edge, turns off gravity and sets its end point
 * at the opposite edge. FixedUpdate moves it a fixed step each physics tick until it passes that
 * point, then releases it without scoring. DieProcess works by hit count: the first hit shrinks
 * the model and pauses the flight until BlockEnd resumes it, the middle hits shake and darken the
 * model, and the last hit scores and starts DeadProcess.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gargoyle : Enemy
{
    /// <summary>
    /// Side the gargoyle flies toward. It also sets the facing in FixedUpdate.
    /// </summary>
    public Direction m_FlyDirection;
    public Vector3   m_TargetPos;
    /// <summary>
    /// Opposite screen edge. Reaching it ends the flight.
    /// </summary>
    public Vector3   m_EndPos;
    public ChaseStatus m_Status;
    /// <summary>
    /// Hit counter. It drops on the first three hits, and the next hit after it reaches 0 kills the
    /// gargoyle, so a kill takes four hits.
    /// </summary>
    public int       m_HP = 3;

    /// <summary>
    /// Child object that the hit tweens scale, shake and tint, leaving the root transform alone.
    /// </summary>
    public GameObject m_Model;


    void Start()
    {
        
    }

    void Awake()
    {
    }

    public override void InitEnemy( Direction Dir)
    {
        InitEnemy(TypeSize.MID, Dir, false, new Vector2(0, 0));
    }

   

    private void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
    {
        if(false == bPosOverride)
        {
            // This random spawn point is replaced below when Dir is LEFT or RIGHT.
            transform.position = new Vector3(UnityEngine.Random.Range(-15.0f, 15.0f), 6, 1);
        }
        else
        {
            transform.position = PosOverride;
        }


        m_FlyDirection = Dir;

        float Height = 0f;
        // Range(0, 3) returns an integer from 0 to 2, so each of the three heights is equally
        // likely.
        switch (UnityEngine.Random.Range(0, 3))//상 (7), 중(3), 하(-2)
        {
            case 0:
                Height = 7f;
                break;
            case 1:
                Height = 3f;
                break;
            case 2:
                Height = -2f;
                break;
        }

        transform.localScale = new Vector3(1f, 1f, 1f);
        // Undoes the shrink from a block on a previous use of this pooled object.
        m_Model.transform.localScale = new Vector3(1f, 1f, 1f);
        if(Dir == Direction.LEFT)
        {
            // A LEFT flyer starts at x = 16 and ends at x = -16, both at the chosen height.
            transform.position = new Vector3(16, Height, 1);
            m_EndPos = new Vector3(-16, Height, 1);
        }
        else if(Dir == Direction.RIGHT)
        {
            transform.position = new Vector3(-16, Height, 1);
            m_EndPos = new Vector3(16, Height, 1);
        }


        m_oldPosX = transform.position.x;

        // Gravity is off because the flight is moved by Translate, not by physics.
        _rigidbody2D.gravityScale = 0;
        m_EnemyScore = 100;
        m_Alive = true;

        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        m_Status = ChaseStatus.CHASING;
        m_HP = 3;
        m_animator.Play("Idle");

        // The hit sets layer 10 and death sets it back; spawning also restores layer 8.
        gameObject.layer = 8;
        m_Model.transform.localPosition = new Vector3(0, 0, 0);
        m_Model.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f);
    }

    void FixedUpdate()
    {
        if (m_Alive)
        {
            if (m_FlyDirection == Direction.LEFT)
            {
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else if (m_FlyDirection == Direction.RIGHT)
            {
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
            }
            else
            {

            }

            // Movement happens only while CHASING, so a BLOCK status freezes the gargoyle until
            // BlockEnd.
            if(m_Status == ChaseStatus.CHASING)
            {
                if (m_FlyDirection == Direction.LEFT)
                {
                    // Moves 0.2 units per physics step, so the 32-unit crossing takes 160 steps.
                    transform.Translate(new Vector3(-0.20f, 0, 0));
                    if (transform.position.x <= m_EndPos.x)
                    {
                        m_Status = ChaseStatus.CHASEEND;
                    }
                }

                if (m_FlyDirection == Direction.RIGHT)
                {
                    transform.Translate(new Vector3(0.20f, 0, 0));
                    if (transform.position.x >= m_EndPos.x)
                    {
                        m_Status = ChaseStatus.CHASEEND;
                    }
                }
            }
            else if(m_Status == ChaseStatus.CHASEEND)
            {
                // Crossing the screen releases the gargoyle without the death fade or any score.
                Destroy();
            }

            m_oldPosX = transform.position.x;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void DieProcess(ref Collider2D col, int hit)
    {
        
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        // The first hit drops HP to 2, switches the layer and shrinks the model to 0.7 over 0.5 s.
        // Flight resumes when the tween completes.
        if (m_HP == 3) //체력 3일때
        {
            m_animator.Play("block");
            m_Status = ChaseStatus.BLOCK;

            m_HP--;
            

            gameObject.layer = 10;

            // x is scaled from its current value so the model keeps its sign; y is set to 0.7
            // outright.
            LeanTween.scale(m_Model, new Vector3(0.7f * m_Model.transform.localScale.x, 0.7f, 1), 0.5f).setOnComplete(BlockEnd);
        }
        else if(m_HP <= 0) //체력 0 (죽을때)
        {
            MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, this.transform.position);
            m_Alive = false;
            // Range(0, 100) returns 0 to 99, so this is an 11% drop chance.
            if (UnityEngine.Random.Range(0, 100) <= 10)
            {
                GameObject item = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
                item.GetComponent<Cross>().Init(transform.position);

            }
            gameObject.layer = 8;
            StartCoroutine(DeadProcess());
        }
        else //체력이 1,2인 경우
        {
            // Hits at HP 2 and HP 1 only shake and darken the model, repeating the tween 5 times.
            m_HP--;

            LeanTween.moveY(m_Model, 0.03f, 0.1f).setEase(LeanTweenType.easeShake).setRepeat(5);

            LeanTween.moveX(m_Model, 0.03f, 0.1f).setEase(LeanTweenType.easeShake).setRepeat(5);

            LeanTween.color(m_Model, new Color(0f, 0f, 0f), 0.1f).setEase(LeanTweenType.easeShake).setRepeat(5);
        }        
    }

    /// <summary>
    /// Once shrunk, it flies on.
    /// </summary>
    void BlockEnd()
    {
        m_Status = ChaseStatus.CHASING;
    }

    void Destroy()
    {
        // Shared by the end of the crossing and the end of the death fade.
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Gargoyle>(gameObject);
    }

    /// <summary>
    /// Fades over about one second of frames, then releases the gargoyle to the pool.
    /// </summary>
    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;
        float fValue = 0.0f;

        while (fValue < 1)
        {
            fValue += 1.0f * Time.deltaTime;
            if (fValue > 1)
            {
                fValue = 1;
            }
            m_DeadEffect.Destroyed = fValue;

            yield return null;
        }
        Destroy();
        yield return null;
    }

}
