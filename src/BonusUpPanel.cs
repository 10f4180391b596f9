/*
 * Shows a popup of a bonus change from one percentage to another, plays its "Scenario" animation,
 * and hides again when OK is tapped.
 */
using UnityEngine;

public class BonusUpPanel : MovingPanel
{
	public void Display (int from, int to)
	{
		Show ();

		UILabel fromBonus = this.FirstDescendantComponent<UILabel> ("FromBonus");
		UILabel toBonus = this.FirstDescendantComponent<UILabel> ("ToBonus");

		// Values are shown as whole percentages, so 10 becomes "10%".
		fromBonus.text = from.ToString () + "%";
		toBonus.text = to.ToString () + "%";

		DeffRoot deffRoot = this.FirstDescendantComponent<DeffRoot> ("Scenario");
		deffRoot.Play ();
	}

	public void OnClickOk ()
	{
		Service.sound.PlayEffect ("button");
		Hide ();
	}
}
