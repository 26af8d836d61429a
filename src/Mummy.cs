/*
 * A pooled enemy that rises from the bottom of the play area at a random x, faces the player and
 * dissolves either after three seconds or when hit. Both paths run DeadProcess, which ramps the
 * dead effect from 0 to 1 over about one second, then drops the object from the monster list and
 * returns it to the pool. Clearing m_Alive on a hit makes the three-second timer skip its own
 * dissolve.
 */
using UnityEngine;
using System.Collections;

public class Mummy : Enemy
{
    public Direction m_FlyDirection;

    void Start()
    {
    }

    void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    public override void InitEnemy(Direction Dir)
    {
        // The public entry always spawns at a random position; the zero override vector is ignored
        // because the flag is false.
        InitEnemy(TypeSize.MID, Dir, false, new Vector2(0f, 0f));
    }

    void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
    {
        if (bPosOverride)
        {
            transform.position = PosOverride;
        }
        else
        {
            transform.position = new Vector3(Random.Range(-15f, 15f), -9.5f, 1f);
        }

        m_FlyDirection = Dir;
        transform.localScale = new Vector3(1.5f, 1.5f, 1);

        // A player to the left gives positive x scale, to the right negative; equal x keeps the
        // positive 1.5 set above.
        if (GameManager.Instance.m_Player.transform.position.x < transform.position.x)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }
        else if (GameManager.Instance.m_Player.transform.position.x > transform.position.x)
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y);
        }

        m_oldPosX = transform.position.x;

        _rigidbody2D.gravityScale = 0.0f;
        m_EnemyScore = 100;
        m_Alive = true;

        // Zero duration sets full opacity at once.
        LeanTween.alpha(gameObject, 1, 0);

        // Resets dissolve progress so a reused instance starts fully visible.
        m_DeadEffect.Destroyed = 0f;
        m_DieScrName = "Mummy";

        m_animator.Play("Mummy_Rise");

        StartCoroutine(MummyAlive());
    }

    IEnumerator MummyAlive()
    {
        yield return new WaitForSeconds(3f);
        if (m_Alive)
        {
            m_Alive = false;
            StartCoroutine(DeadProcess());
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
        GameManager.Instance.ScorePlus(m_EnemyScore, transform.position);
        AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("_hit_sword"));
        m_Alive = false;

        // Random.Range(0, 100) returns 0 to 99, so this matches 11 values: an 11% Cross drop.
        if (Random.Range(0, 100) <= 10)
        {
            GameObject obj = ObjectPool.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        StartCoroutine(DeadProcess());
    }

    void Destroy()
    {
        GameManager.Instance.m_MonsterList.Remove(gameObject);

        m_DeadEffect.enabled = false;

        ObjectPool.Instance.Release<Mummy>(gameObject);
    }

    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;
        float fValue = 0;

        while (fValue < 1)
        {
            fValue += 1 * Time.deltaTime;
            // Clamping makes the last value written exactly 1, ending the loop; at 60 fps this
            // takes about 60 frames.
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
