/*
 * Runs a timed loading screen for a level named by a string. StartLoadingScreen starts LoadLevel,
 * which shows the bar, background and texts, begins an async load held back from activating, and
 * sets ready. Update then fills the bar over time. Once the bar is nearly full, Update lets the
 * scene activate and destroys this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Assets.Code.Components
{
    public class LoadingScreen : MonoBehaviour
    {
        public Image texBar;
        public Image texBg;
        public Text texText;
        public Text texPercent;

        private float counter;
        private bool ready;
        private AsyncOperation async;

        private void Start()
        {
        }

        private void Update()
        {
            if(ready)
            {
                // The counter grows by 100 per second of frame time, so the bar fills in about one
                // second and does not follow the real load progress.
                counter += Time.deltaTime*100;
                texBar.fillAmount = counter / 100;
                texPercent.text = ((int)counter).ToString() + " %";

                if (counter >= 99)
                {
                    async.allowSceneActivation = true;
                    counter = 0;
                    Destroy(this.gameObject);
                }
            }
        }

        public void StartLoadingScreen(string level)
        {
            StartCoroutine(LoadLevel(level));
        }

        IEnumerator LoadLevel(string level)
        {
            //create loading screen
            texBg.gameObject.SetActive(true);
            texBar.gameObject.SetActive(true);
            texText.gameObject.SetActive(true);
            texPercent.gameObject.SetActive(true);

            async = Application.LoadLevelAsync(level);
            async.allowSceneActivation = false;

            while (!async.isDone)
            {
                ready = true;
                yield return null;
            }
        }
    }
}
