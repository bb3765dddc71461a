/*
 * Shows an integer as one digit sprite per slot. It can hide leading zeros and show separator dots
 * after 3 and 6 significant digits, and can shift the display by the digit count.
 */
using UnityEngine;



public class NumberDisplay : MonoBehaviour 
{
	public GameObject[] Number ;
	public GameObject Dot ;
	public GameObject Dot2 ;
	
	public int Num ;
	public int NumberCount ;
	public string texturename ;
	public string texturenameAfter;
	
	public bool isZeroOnFrontAvailable ;
	public bool isAdjustPosition ;
	public float DefaultPosition ;
	public float AdjustRate ;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void SetNumber(int num)
	{
		Num = num ;
		Display() ;
	}
	
	/// <summary>
	/// Splits Num into NumberCount digits, most significant first, by removing the higher digits
	/// and dividing. For Num 1234 with 5 slots this gives 0,1,2,3,4, and zeroOnFront becomes 4, the
	/// count of significant digits. The last slot always shows, even when it is 0.
	/// </summary>
	private void Display()
	{
		int num = Num ;
		int Count = NumberCount ;
		int[] nums = new int[Count] ;
		bool isNotZero = false ;
		int zeroOnFront = 0 ;
		for(int i = 0 ; i < Count ; i++)
		{
			
			if(0 < i)
			{
				num -= nums[i-1] * (int)Mathf.Pow(10, (Count-i)) ;
			}
			
			if((Count-1) == i)
			{
				nums[i] = num ;
			}
			else
			{
				nums[i] = num / (int)Mathf.Pow(10, (Count-i-1)) ;
			}
			
			if(0 < nums[i] && !isNotZero)
			{
				isNotZero = true ;
				zeroOnFront = Count - i ;
			}
			
			UISprite sp = Number[i].GetComponentInChildren<UISprite>() ;
			if(!isNotZero && (Count-1) != i)
			{
				if(!isZeroOnFrontAvailable)
				{
					sp.alpha = 0 ;
				}
				sp.spriteName = texturename + 0 + texturenameAfter;
			}
			else
			{
				sp.alpha = 1 ;
				sp.spriteName = texturename + nums[i] + texturenameAfter;
			}
		}
		
		// When Dot is unset, the method returns before the dots and the position adjustment.
		if(null == Dot)
		{
			return ;
		}
		
		UISprite dot = Dot2.GetComponentInChildren<UISprite>() ;
		if(zeroOnFront > 3)
		{
			dot.alpha = 1 ;
		}
		else
		{
			dot.alpha = 0 ;
		}
		
		dot = Dot.GetComponentInChildren<UISprite>() ;
		if(zeroOnFront > 6)
		{
			dot.alpha = 1 ;
		}
		else
		{
			dot.alpha = 0 ;
		}
		
		if(isAdjustPosition)
		{
			// Shifts the display by AdjustRate for each significant digit, for example
			// DefaultPosition + 4 × AdjustRate for 1234.
			this.transform.localPosition = new Vector3(DefaultPosition + AdjustRate*zeroOnFront, this.transform.localPosition.y, this.transform.localPosition.z) ;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
