using UnityEngine;
using System.Collections;

namespace Assets.Code.Components
{
    public class LoadingComponent : MonoBehaviour
    {
        private float progress;
        public int levelToLoad;
        public Texture2D tex;
	    private string texPath = "Assets/Resources/Textures/sample.png";  

        /// <summary>
        /// Screen size is read once when the component is created and is not updated afterwards.
        /// </summary>
        private  int w = Screen.width;  
        private int h = Screen.height;  

        public void Start()
        {
            tex = (Texture2D)Resources.LoadAssetAtPath(texPath, typeof(Texture2D)); 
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

            // The two-second wait runs only after the new level has finished loading.
            yield return new WaitForSeconds(2);
        }

        void OnGUI()
        {
            GUI.Label(new Rect(w / 2 - 30, h / 2, 60, 20), "Loading...");
            // The bar's width in pixels is the raw progress value.
            Graphics.DrawTexture(new Rect(w / 2 - 50, h / 2 + 40, progress, 10), tex);
        }
    }
}
