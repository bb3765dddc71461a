using UnityEngine;

/// <summary>
/// This script should be attached to the character that you want to equip items onto.
/// InvAttachmentPoint acts as an attachment point for objects such as weapons or shields.
/// It creates an instance of the item, parents it to itself, and resets its position.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified item.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again keeps the current child and returns it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Any new prefab, including null, destroys the previous child first.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform myTrans = transform;
				mChild = Instantiate(mPrefab, myTrans.position, myTrans.rotation) as GameObject;
				Transform t = mChild.transform;
				// Local values are reset after parenting so the child snaps exactly onto this
				// point at unit scale.
				t.parent = myTrans;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
