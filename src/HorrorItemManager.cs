/*
 * Tracks every object tagged "Item", marks some of them as souls, and drives checking them. Each
 * frame it finds the nearest visible item within reach and shows the check button for it.
 * ShowLabelByKey then routes the check to the goal, to collecting a soul, or to showing text with
 * time frozen until a tap. Crystal use highlights soul items for 5 seconds.
 */
using UnityEngine;
using PrisaRia.Util ;

public class HorrorItemManager : MonoBehaviour 
{

  public GameObject GetItemButton ;
  
  public GameObject target ;
  public GameObject[] items ;
  private HorrorItem[] items_instance ;
  public UILabel textlabel ;
  public GameObject CheckSE ;
  public GameObject GetSoulSE ;
  private GameManager gm ;
  public int MaxSoul = 0;
  public int PlacedSoul = 0 ;
  
  float EffectTimer = 0.0f ;
  
  public bool isUsingCrystal = false ;
  
  int currentCheck = 0;
  bool isShowLabel = false ;
  

  
  
  public GameObject MainCamera ;
	// Use this for initialization

	
void Start () {
	gm = GameObject.Find("Manager").GetComponent<GameManager>() ;
  FDManager.instance.LoadFD("HorrorText") ;
    items = GameObject.FindGameObjectsWithTag("Item") ;
    
    // items_instance runs parallel to items, so the same index refers to the same object in both
    // arrays.
    items_instance = new HorrorItem[items.Length] ;
    for(int i = 0 ; i < items.Length ; i++)
    {
      items_instance[i] = items[i].GetComponent<HorrorItem>() ;
    }

}

/// <summary>
/// Makes repeated passes over the items. In each pass every item that is neither a soul nor the
/// goal has a 10% chance to become a soul. Passes stop as soon as place items are marked.
/// </summary>
public void SetSoul( int max, int place )
{
  MaxSoul = max ;
  int s = 0 ;
  while(true)
  {
    for(int i = 0 ; i < items.Length ; i++)
    {
      int r = Random.Range(0, 100) ;
      if(10 > r && !items_instance[i].isSoul && !items_instance[i].isGoal )
      {
        s++ ;
        items_instance[i].isSoul = true ;
        if(s >= place)
        {
          break ;
        }
      }
    }
    if(s >= place)
    {
      break ;
    }
  }
}
  
	
/// <summary>
/// Highlights every remaining soul for 5 seconds, and isUsingCrystal blocks a second crystal until
/// then.
/// </summary>
public void UseCrystal()
{
  EffectTimer = 5.0f ;
    isUsingCrystal = true ;
    for(int i = 0 ; i < items.Length ; i++)
    {
      if(items_instance[i].isSoul)
      {
        items_instance[i].StartEffect() ;
      }
    }
}

public void EndCrystal()
{
  isUsingCrystal = false ;
    
  for(int i = 0 ; i < items.Length ; i++)
    {
      if(items_instance[i].isSoul)
      {
        items_instance[i].EndEffect() ;
      }
    }
}
  // Update is called once per frame
  void Update () {
  
  
  // The timer only runs while positive and uses scaled time, so it pauses with the game and ends
  // the effect once.
  if(0  < EffectTimer)
  {
    EffectTimer -= Time.deltaTime ;
    if(0 >= EffectTimer)
    {
      EndCrystal() ;
    }
  }
  
  // The button shows only while an item is in reach and no text is open, and currentCheck records
  // which item it will act on.
  int i = CheckNearItem() ;
  if(i != -1 && !isShowLabel)
  {
    currentCheck = i ;
    GetItemButton.SetActive(true) ;
  }
  else
  {
    GetItemButton.SetActive(false) ;
  }
  
  // A tap closes the open text and gives back time and control.
  if(isShowLabel)
  {
    if(Input.GetMouseButtonDown(0))
    {
      isShowLabel = false ;
      textlabel.text = "" ;
      textlabel.gameObject.SetActive(false) ;
      gm.StartTimeAndControll() ;
    }
  }
  }

/// <summary>
/// Reads the text for the key from the HorrorText table, using the English or Japanese column as
/// the language setting says.
/// </summary>
public string GetStringByKey(string key)
{
  	string ret = string.Empty;
  	if(PlayerPrefs.GetInt("isEnglish") == 1)
  	{
  		ret = FDManager.instance.GetFDByKeys("HorrorText", key, "text_EN")._string ;
  	}
  	else
  	{
  		ret = FDManager.instance.GetFDByKeys("HorrorText", key, "text_JP")._string ;
  	}
    return ret ;
}

/// <summary>
/// A goal item tries to finish the game, and a soul item is collected. Any other item shows its
/// text and freezes the game until a tap.
/// </summary>
public void ShowLabelByKey()
  {
    if(items_instance[currentCheck].isGoal)
    {
      gm.TryGoal() ;
      return ;
    }
    if(items_instance[currentCheck].isSoul)
    {
    	if(PlayerPrefs.GetInt("isSoundOff") == 0)
		{
      		Instantiate(GetSoulSE);
      	}
      GetSoul() ;
      return ;
    }
    
    if(PlayerPrefs.GetInt("isSoundOff") == 0)
	{
    	Instantiate(CheckSE) ;
    }
    isShowLabel = true ;
    
    textlabel.gameObject.SetActive(true) ;
    textlabel.text = GetStringByKey(items_instance[currentCheck].key) ;
    gm.StopTimeAndControll() ;
  }
  
  public void GetSoul()
  {
    // TakeSoul clears isSoul, so the call to ShowLabelByKey falls through to showing this item's
    // text.
    items_instance[currentCheck].TakeSoul() ;
    gm.AddSoul() ;
    ShowLabelByKey() ;
  }
  
  /// <summary>
  /// Returns the index of the nearest item within 2 units of target, or -1. A ray from the camera
  /// toward the item rules it out only if it first hits something on layer 10. A ray that hits
  /// nothing, or hits anything on another layer, counts as visible.
  /// </summary>
  public int CheckNearItem()
  {

    int itemcoll = -1 ;
    float dist ;
    float del = 99999 ;
    
    for(int i = 0 ; i < items.Length ; i++)
    {
      dist = Vector3.Distance(target.transform.position, items[i].transform.position) ;
      if(del > dist && 2 > dist)
      {
      Vector3 distvec = items[i].transform.position - MainCamera.transform.position ;
      
      
      RaycastHit hit ;
      float itemdistance = Vector3.Distance(MainCamera.transform.position, items[i].transform.position) ;
      if(Physics.Raycast(MainCamera.transform.position, distvec, out hit,itemdistance))
      {
        GameObject obj = hit.transform.gameObject ;
        if(obj.layer == 10)
        {
        }
        else
        {
          del = dist ;
          itemcoll = i ;
        }
      }
      else
      {
        del = dist ;
          itemcoll = i ;
      }
      }
      
      
      
      
    }
    if(itemcoll != -1)
    {
        return itemcoll ;
    }
    return -1 ;
  }
 
}
