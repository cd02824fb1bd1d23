/*
 * Shows a "Loading..." label and a texture bar while a level loads in the background. Start caches
 * the screen size, loads the bar texture from Resources and starts LoadLevel. That coroutine
 * copies the load's progress into a field once per frame, and OnGUI reads that field to set the
 * bar's width.
 */
using UnityEngine;
using System.Collections;

namespace Assets.Code.Components
{
    public class LoadingComponent : MonoBehaviour
    {
        private float progress;
        public int levelToLoad;
        public Texture2D tex;
	    private string texPath = "Textures/sample";  

        /// <summary>
        /// Screen size is read once at Start and is not updated afterwards.
        /// </summary>
        private  int w;  
        private int h;  

        public void Start()
        {
            w = Screen.width;
            h = Screen.height;
            tex = (Texture2D)Resources.Load(texPath); 
            StartCoroutine(LoadLevel(levelToLoad));            
        }

        IEnumerator LoadLevel(int level)
        {
            Debug.Log("check2");
            AsyncOperation async = Application.LoadLevelAsync(level);

            progress = async.progress;

            while (!async.isDone)
            {
                Debug.Log("check3");

                progress = async.progress;
                
                yield return null;
            }

            yield return new WaitForSeconds(2);
        }

        void OnGUI()
        {
            // The label is 60 wide and shifted left by 30, so it sits centered: on an 800 pixel
            // wide screen its x is 370.
            GUI.Label(new Rect(w / 2 - 30, h / 2, 60, 20), "Loading...");
            // The bar is 100 pixels wide when the load is done.
            Graphics.DrawTexture(new Rect(w / 2 - 50, h / 2 + 40, progress * 100, 10), tex);
        }
    }
}
