/*
 * Enemy that appears through a "regen" animation with a kinematic body, then falls once RegenEnd
 * makes the body dynamic. It dies when it collides while its status is START, when AttackSuccess
 * runs during START or CHASING, or when DieProcess awards score, plays a hit sound and may drop a
 * Cross. Each of these paths runs DeadProcess, which ramps the death effect over about a second
 * and then removes it from the monster list and releases it to the object pool.
 */
using System.Collections;

using UnityEngine;

public class Sadako : Enemy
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

    public void InitEnemy(Vector3 PosOverride)
    {
        transform.position = PosOverride;

        transform.localScale = new Vector3(1, 1, 1);

        m_EnemyScore = 100;

        m_Alive = true;

        m_DeadEffect.Destroyed = 0.0f;
        m_renderer.color = new Vector4(1, 1, 1, 1);

        // Kinematic keeps gravity and forces from moving it during the regen animation.
        _rigidbody2D.isKinematic = true;

        m_EnemyScore = 50;

        m_DieScrName = "Sadako";

        m_animator.Play("regen");
    }

    void RegenEnd()
    {
        m_animator.Play("drop");
        // Shifts down one unit as the drop starts; making the body dynamic lets physics carry the
        // fall.
        transform.position = new Vector3(transform.position.x, transform.position.y-1);
        _rigidbody2D.isKinematic = false;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_Status == ChaseStatus.START)
        {
            m_animator.Play("die");
            m_Alive = false;
            StartCoroutine(DeadProcess());
        }
    }

    public void AttackSuccess()
    {
        if (m_Status == ChaseStatus.CHASING || m_Status == ChaseStatus.START)
        {
            m_Alive = false;
            StartCoroutine(DeadProcess());
        }
    }

    public override void DieProcess(ref Collider2D col, int hit)
    {
        MonoSingleton<GameManager>.Instance.ScorePlus(m_EnemyScore, transform.position);

        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("_hit_sword"));

        m_Alive = false;

        // Range(0, 100) returns 0 to 99, so values 0 to 10 give an 11 in 100 chance of a Cross.
        if (UnityEngine.Random.Range(0, 100) <= 10)
        {
            GameObject obj = MonoSingleton<ObjectPool>.Instance.GetGameObject<Cross>();
            obj.GetComponent<Cross>().Init(transform.position);
        }

        StartCoroutine(DeadProcess());
    }

    private void Destroy()
    {
        MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
        m_DeadEffect.enabled = false;
        MonoSingleton<ObjectPool>.Instance.Release<Sadako>(gameObject);
    }

    IEnumerator DeadProcess()
    {
        m_DeadEffect.enabled = true;
        float fValue = 0;
        while (fValue < 1.0f)
        {
            fValue += 1.0f * Time.deltaTime;
            if (fValue > 1.0f) { fValue = 1.0f; }
            m_DeadEffect.Destroyed = fValue;
            yield return null;
        }

        Destroy();

        yield return null;
    }
}
