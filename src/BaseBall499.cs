/*
 * A left/right-only Player whose attack swings a melee BaseBallAttack hitbox instead of spawning a
 * projectile. It plays the "499" clip and refills m_RemainFire with 1. Death works as in the other
 * players: a 2-unit rise, a 10-unit fall through DieProcess2, and an immediate GameEndProcess
 * call.
 */
using UnityEngine;

public class BaseBall499 : Player
{
    public BaseBallAttack m_Attack;
    public override void Init()
    {
        m_speed = 4;
        m_DefaultReaminFire = 1f;
        m_bEnableCenter = false;
        m_Direction = Direction.LEFT;
    }

    public override void Attack()
    {
        animator.Rebind();
        animator.Play("attack");
        m_Attack.Attack();
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("499"));

        m_RemainFire = m_DefaultReaminFire;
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
