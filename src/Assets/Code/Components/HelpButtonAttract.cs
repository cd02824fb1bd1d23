/*
 * Switches a scale tween on, or off while resetting the object's local scale to (1,1,1) so it
 * keeps no mid-tween size.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Components
{
    public class HelpButtonAttract : MonoBehaviour
    {
		private bool isBlinking;
		public TweenScale scalingTween;

        void Start()
        {

        }

		public void Enable()
		{
			scalingTween.enabled = true;
			Debug.Log("enabled tween");
		}

		public void Disable()
		{
			scalingTween.enabled = false;
			gameObject.transform.localScale = new Vector3(1, 1, 1);
		}
    }
}
