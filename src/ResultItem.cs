/*
 * Base for result panel entries. Subclasses report whether they should appear, their height and
 * their display time, and `Show` slides an entry in.
 */
using UnityEngine;

public abstract class ResultItem : MonoBehaviour 
{
	/// <summary>
	/// Places the item, then slides in its background and, 0.25 s later, its contents.
	/// </summary>
	public void Show(int index, float delay, Vector3 position)
	{
		transform.localPosition				= position			;
		ResultItemInner background			= this.FirstDescendantComponent<ResultItemInner>("Background");
		ResultItemInner	contents			= this.FirstDescendantComponent<ResultItemInner>("Contents")	;
		StartCoroutine(						background.Show(delay)		);
		StartCoroutine(						contents.Show(delay + 0.25f));
	}

	public abstract void Display()				;
	public abstract bool NeedToShow()			;
	public abstract float QueryHeight()			;
	public abstract float QueryTimeTakes()		;
}
