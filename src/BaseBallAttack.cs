/*
 * A melee hitbox. Attack turns the collider on and a coroutine turns it off after 0.15 s. Any live
 * Enemy entering it in that time receives DieProcess with 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseBallAttack : MonoBehaviour
{
	public BoxCollider2D m_colider;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void Attack()
	{
		m_colider.enabled = true;
        // Overlapping attacks each start their own coroutine, so whichever finishes first disables
        // the collider.
        StartCoroutine(AttackWait());
    }

    IEnumerator AttackWait()
    {
        yield return new WaitForSeconds(0.15f);
        m_colider.enabled = false;
    }

	private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("Enemy") == false)
            return;
        if(col.gameObject.GetComponent<Enemy>().m_Alive == true)
        col.gameObject.GetComponent<Enemy>().DieProcess(ref col ,5);
    }
}
