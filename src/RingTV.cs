/*
 * Short-lived spawner enemy: InitEnemy places it at a random x on one of two heights, and a
 * one-second alpha tween then acts as the delay before RegenSadako takes a Sadako from the object
 * pool at the same spot. One second later DeadProcess ramps the death effect, and Destroy drops it
 * from the monster list and releases it to the pool.
 */
using System.Collections;

using UnityEngine;

public class RingTV : Enemy
{
	public Direction m_FlyDirection;

	void Start()
	{
	}

	public override void InitEnemy(Direction Dir)
	{
		InitEnemy(TypeSize.MID, Dir, false, new Vector2(0,0));
	}

	void InitEnemy(TypeSize type, Direction Dir, bool bPosOverride, Vector3 PosOverride)
	{
		if (bPosOverride)
		{
			transform.position = PosOverride;
		}
		else
		{
			transform.position = new Vector3(Random.Range(-15.0f, 15.0f), 6, 1);
		}

		m_FlyDirection = Dir;
		float fPosY = 0.0f;

		// Integer range gives 0 or 1, so y ends at 5 or 1; any override or earlier y is replaced
		// below.
		switch (Random.Range(0, 2))
		{
			case 0:
				fPosY = 5;
				break;

			case 1:
				fPosY = 1;
				break;
		}

		transform.position = new Vector3(transform.position.x, fPosY, 1);

		transform.localScale = new Vector3(1, 1, 1);

		m_oldPosX = transform.position.x;

		m_EnemyScore = 50;

		m_DeadEffect.Destroyed = 0.0f;
		m_renderer.color = new Vector4(1, 1, 1, 1);

		LeanTween.alpha(gameObject, 1, 1f).setOnComplete(RegenSadako);
	}

	void RegenSadako()
    {
		GameObject sadakoObject = MonoSingleton<ObjectPool>.Instance.GetGameObject<Sadako>();
		sadakoObject.GetComponent<Sadako>().InitEnemy(new Vector2(transform.position.x, transform.position.y));

		StartCoroutine(TVDestroy());
	}

	IEnumerator TVDestroy()
    {
		yield return new WaitForSeconds(1f);

		StartCoroutine(DeadProcess());
	}

	void FixedUpdate()
	{
    }
	void Update()
	{

	}

	void Destroy()
	{
		MonoSingleton<GameManager>.Instance.m_MonsterList.Remove(gameObject);
		m_DeadEffect.enabled = false;
		MonoSingleton<ObjectPool>.Instance.Release<RingTV>(gameObject);
	}

	IEnumerator DeadProcess()
	{
		m_DeadEffect.enabled = true;
		float fValue = 0;
		// Adds deltaTime each frame, so the effect reaches 1 after about one second, e.g. about 60
		// frames at 60 fps.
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
