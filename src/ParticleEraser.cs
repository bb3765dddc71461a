/*
 * Lets an effect fade out: emission stops at once, and the object is destroyed after the given
 * delay so live particles can finish.
 */
using UnityEngine;
using System.Collections;

public class ParticleEraser : MonoBehaviour {

	
	public ParticleEmitter[] emitter ;
	private float Timer ;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// HorrorItem sends a "Destroy" message with 5, which lands here because this overload takes a
	/// float.
	/// </summary>
	public void Destroy(float timer)
	{
		Timer = timer ;
		StartCoroutine("Erase") ;
	}
	
	public IEnumerator Erase()
	{
		for(int i = 0 ; i < emitter.Length ; i++)
		{
			emitter[i].maxEmission = 0;
			emitter[i].minEmission = 0;
		}
		
		yield return new WaitForSeconds(Timer) ;
		
		// A GameObject argument picks Unity's Object.Destroy overload, not this class's float
		// overload.
		Destroy(this.gameObject) ;
	}
}
