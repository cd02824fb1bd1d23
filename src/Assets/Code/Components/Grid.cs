/*
 * Holds only fields: a list of spawn locator objects hidden from the inspector, plus two private
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Code.Components
{
    public class Grid : MonoBehaviour 
	{
		private GameObject locaterParent;
		private string locaterPath = "Helpers/locater";
		[HideInInspector] public List<GameObject> SpawnLocators = new List<GameObject>();
	}
}
