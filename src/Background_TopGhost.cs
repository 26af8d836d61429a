/*
 * Replays "Top_Ghost" at random intervals: each enable stops the Animator, then an endless
 * coroutine waits 2 to 7 whole seconds, rebinds and plays.
 */
using UnityEngine;
using System.Collections;

public class Background_TopGhost : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    void OnEnable()
    {
        GetComponent<Animator>().Stop();
        StartCoroutine(Animation());
    }

    IEnumerator Animation()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(2, 8));
            GetComponent<Animator>().Rebind();
            GetComponent<Animator>().Play("Top_Ghost");
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
