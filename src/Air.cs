/*
 * Air is a Player that can face only left or right. Each attack throws a pooled BasketBall toward
 * its facing and refills m_RemainFire with 1. Dying lifts the sprite 2 units in 0.2 s, then
 * DieProcess2 drops it 10 units, while GameManager's end process is called at once.
 */
using UnityEngine;

public class Air : Player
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
        // Rebind resets the animator so "attack" restarts from its first frame even if it is
        // already playing.
        animator.Rebind();
        animator.Play("attack");
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Basketballer"));

        GameObject ball = MonoSingleton<ObjectPool>.Instance.GetGameObject<BasketBall>();
        ball.GetComponent<BasketBall>().Init(transform.position, m_Direction);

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
