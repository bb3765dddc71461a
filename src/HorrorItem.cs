/*
 * Marks a checkable scene object as a soul, a goal or a plain item, and loads its localized text
 * by key. It also spawns and fades the crystal highlight effect.
 */
using UnityEngine;
using PrisaRia ;
using PrisaRia.Util ;

public class HorrorItem : MonoBehaviour {

	public bool isSoul ;
	public string key ;
	
	public string text ;
	public bool isGoal ;
	
	HorrorItemManager im ;
	GameObject Effect ;
	// Use this for initialization
	void Start () 
  	{
  		// Goal items have no text, so they skip the manager lookup.
  		if(isGoal)
  		{
  			return ;
  		}
  	im = GameObject.Find("ItemManager").GetComponent<HorrorItemManager>() ;
    text = im.GetStringByKey(key) ;
  }
	
	// Update is called once per frame
	void Update () {
	
	}
	
  /// <summary>
  /// Clearing isSoul makes later crystal uses skip this item, and the highlight is told to fade
  /// over 5 seconds.
  /// </summary>
  public void TakeSoul()
  {
    isSoul = false ;

    
    if(Effect)
    {
    	Effect.SendMessage("Destroy", 5) ;
    }

  }
  
	public void StartEffect()
	{
	 // Spawns the highlight prefab from Resources at the item's position. EndEffect and TakeSoul
	 // fade it later.
	 Effect =  (GameObject)Instantiate(Resources.Load("Effect/CrystalEffect"), this.gameObject.transform.position, Quaternion.identity) ;
	}

	public void EndEffect()
	{
		if(Effect)
		{
    		Effect.SendMessage("Destroy", 5) ;
    	}
	}
}
