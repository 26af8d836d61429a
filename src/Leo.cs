/*
 * A left/right-only Player that kicks a pooled FootBall toward its facing on each attack, with the
 * "bazooka" sound, and refills m_RemainFire with 1. SetIdle plays idle only while facing CENTER.
 * Death raises the sprite 2 units over 0.2 s, then DieProcess2 drops it 10 units, while
 * GameEndProcess is called immediately.
 */
using UnityEngine;

public class Leo : Player
{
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
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("bazooka"));
        GameObject ball = MonoSingleton<ObjectPool>.Instance.GetGameObject<FootBall>();
        ball.GetComponent<FootBall>().Init(transform.position, m_Direction);

        m_RemainFire = m_DefaultReaminFire;
    }

    public void SetIdle()
    {
        if(m_Direction == Direction.CENTER)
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
