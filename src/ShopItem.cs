/*
 * A base class for shop entries. Panels call Display to refresh each one, and the default does
 * nothing.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
	public virtual void Display () {
	}
}
