/*
 * A left/right-only Player whose attack runs in stages. Attack only starts the "attack" animation
 * and sets m_bAttacking. DoAttack plays the sound and fires an Adoken in the current facing.
 * AttackEnd refills m_RemainFire with 0.8 and clears the flag, and AttackCancel does the same
 * reset early. While m_bAttacking is true, further Attack calls do nothing, and nothing in Attack
 * itself spawns the projectile.
 */
using UnityEngine;

public class BruseLee : Player
{
    bool m_bAttacking = false;

    public override void Init()
	{
        m_speed = 4;
        m_DefaultReaminFire = 0.8f;
        m_bEnableCenter = false;
        m_Direction = Direction.LEFT;
    }

    public override void Attack()
    {
        if(m_bAttacking == false)
        {
            animator.Rebind();
            animator.Play("attack");
            m_bAttacking = true;
        }
    }

    void DoAttack()
    {
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Mr_Lee"));

        GameObject adoken = MonoSingleton<ObjectPool>.Instance.GetGameObject<Adoken>();
        adoken.GetComponent<Adoken>().Init(transform.position, m_Direction);
    }
    void AttackEnd()
    {
        m_RemainFire = m_DefaultReaminFire;
        m_bAttacking = false;
    }

	public override void AttackCancel()
	{
		if (m_bAttacking == true)
		{
            m_RemainFire = m_DefaultReaminFire;
            m_bAttacking = false;
		}
	}

    public void SetIdle()
    {
        if (m_Direction == Direction.CENTER)
            animator.Play("idle");
    }

    public override void DieProcess(string DieSCRfile)
    {
        m_bDie = true;
        LeanTween.moveY(gameObject, transform.position.y + 2f, 0.2f).setOnComplete(DieProcess2);
        MonoSingleton<GameManager>.Instance.GameEndProcess(DieSCRfile);
    }

    void DieProcess2()
    {
        LeanTween.moveY(gameObject, transform.position.y - 10, 0.2f);
    }
}
