/*
 * Keeps a list of Collectible-tagged colliders overlapping this trigger; additions stop once
 * registeredTheObjects is set, while exits still remove entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Code.Components
{
    [ExecuteInEditMode]
    public class ExplosiveTrigger : MonoBehaviour
	{
		public bool registeredTheObjects;
		public List<Collider2D> collidersInRange = new List<Collider2D>();

		void OnTriggerEnter2D(Collider2D other)
		{
			if(!registeredTheObjects)
			{
				// The collider must have a parent, and that parent must be active; duplicates are
				// not added.
				if(other.gameObject.tag == "Collectible" && other.transform.parent.gameObject.activeSelf && !collidersInRange.Contains(other))
				{
					collidersInRange.Add(other);
				}
			}
		}
		void OnTriggerExit2D(Collider2D other)
		{
			if(other.gameObject.tag == "Collectible" && other.transform.parent.gameObject.activeSelf && collidersInRange.Contains(other))
			{
				collidersInRange.Remove(other);
			}
		}
	}
}
