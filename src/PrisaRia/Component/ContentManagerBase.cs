/*
 * Switches pages under the Page container. SwitchPage tells the static current page that its scene
 * is ending, waits WaitTimeBeforeSceneChange seconds, and clears the page container plus the
 * chosen UI containers. It then adds the new page as a component on a fresh child object named by
 * GetContainerName. ChangeLevel does the same wait and then loads another level.
 */
using UnityEngine;
using System.Collections;

namespace PrisaRia.Component
{
public class ContentManagerBase : Base
{
	/// <summary>
	/// The values are bit flags: 1 is back UI, 2 is front UI and 4 is the main camera container.
	/// The page container is always cleared.
	/// </summary>
	public enum SwitchStyle
	{
		CleanUpAll		= 7,
		ExceptBackUI	= 6,
		ExceptFrontUI	= 5,
		ExcpetMain		= 3,
		BackUIOnly		= 1,
		FrontUIOnly		= 2,
		MainOnly		= 4,
		RemainAll		= 0,
	}

	protected static Page _currentPage;
	bool _cleanUpBackUI;
	bool _cleanUpFrontUI;
	bool _cleanUpMain;

	public float WaitTimeBeforeSceneChange { get; set;}
	public void ShowPage<T>()  where T : Page
	{
		var pathName = Base.GetContainerName<T>();
		var page = new GameObject{ name = pathName, transform = { parent = Base.FindPageContainer().transform}};
		_currentPage = page.AddComponent<T>();	
    }

	void HidePage<T>() where T : Page
	{
		CleanUpContainer( Base.FindPageContainer());
		if( _cleanUpBackUI)
		{
			CleanUpContainer( Base.FindBackUIContainer());
		}
		if( _cleanUpFrontUI)
		{
			CleanUpContainer( Base.FindFrontUIContainer());
		}
		if( _cleanUpMain)
		{
			CleanUpContainer( Base.FindMainCameraContainer());
		}
	}

	public void SwitchPage<T1, T2>(SwitchStyle style = SwitchStyle.CleanUpAll) where T1 : Page where T2 : Page
	{
		SetSwitchStype(style);
		StartCoroutine(SwitchPageInternal<T1, T2>());
		SwitchPageInternal<T1, T2>();
	}

	private void SetSwitchStype(SwitchStyle style)
	{
		// Example: ExceptFrontUI = 5. Since 5 / 4 = 1, main is cleared; the remainder 1 gives no
		// front UI and then clears back UI.
		var ss = (int)style;
		_cleanUpMain = ss / 4 >= 1;
		ss %= 4;
		_cleanUpFrontUI = ss / 2 >= 1;
		ss %= 2;
		_cleanUpBackUI = ss == 1;
	}

	public IEnumerator SwitchPageInternal<T1, T2>() where T1 : Page where T2 : Page
	{
		// Throws unless an earlier ShowPage has set _currentPage.
		_currentPage.PrepareSceneEnd();
		yield return new WaitForSeconds( WaitTimeBeforeSceneChange);
		HidePage<T2>();
		ShowPage<T1>();
		yield return 0;
	}

	public void ChangeLevel( string levelName)
	{
		StartCoroutine( ChangeLevelInternal( levelName));
	}

	public IEnumerator ChangeLevelInternal( string levelName)
	{
		_currentPage.PrepareSceneEnd();
		yield return new WaitForSeconds( WaitTimeBeforeSceneChange);
		Application.LoadLevel( levelName);
	}

	public static void CleanUpContainer(GameObject go)
	{
		// Destroy takes effect at the end of the frame, so childCount stays the same during the
		// loop and every child gets removed.
		for( int i = 0; i < go.transform.childCount; i++)
		{
			Destroy( go.transform.GetChild(i).gameObject);
		}
	}

	bool IsReadyToShowPage()
	{
		if( FindPageContainer().transform.childCount == 0 && FindBackUIContainer().transform.childCount == 0 && FindFrontUIContainer().transform.childCount == 0)
		{
			return true;
		}
		return false;
	}
}
}
