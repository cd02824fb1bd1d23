using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading_L : MonoBehaviour 
{
    private static Loading_L instance = null;

    //new loading
    public string LevelScene = string.Empty;
    public Slider LoadingSlider;

    public Text LoadingText;
    public string EmptyLoadingText = "Loading...";
    public string[] LevelLoadingText;

    public bool IsLoadingDone = false;
    bool tickIsDone;
    
    public float RandomTimeMax = 10f;
    public float WaitTime = 3f;

    AsyncOperation loadProgress;

    string loadingDescription;

    void Awake()
    {
        instance = this;
        // Survives the scene switch so the coroutines can finish and activate the loaded scene
        // before RemoveLoading destroys this object.
        DontDestroyOnLoad(this);
        
        ResetValues();

        Debug.Log("LevelScene Received: " + LevelScene);
    }

    void ResetValues()
    {
        loadProgress = null;

        IsLoadingDone = false;
        tickIsDone = false;
    }
    
    void Start()
    {
        StartCoroutine(LoadLevel(LevelScene));
        StartCoroutine(UpdateTick());
    }

    IEnumerator LoadingFunc2(string scene)
    {
        AsyncOperation asyncProgress = Application.LoadLevelAsync(scene);

        asyncProgress.allowSceneActivation = false;

        while(!asyncProgress.isDone)
        {
            LoadingSlider.value = asyncProgress.progress;
            yield return asyncProgress;
        }
    }

    IEnumerator LoadLevel(string level)
    {
		yield return StartCoroutine(LoadingFunc(level, "level"));

        IsLoadingDone = true;
        LoadingComplete();

    }

    IEnumerator UpdateTick()
    {
        float tick = 0f;

        // Runs until tick reaches WaitTime, then sets tickIsDone and calls LoadingComplete, so the
        // screen stays visible for at least WaitTime seconds.
        while (!tickIsDone)
        {
            tick += Time.deltaTime;

            Debug.Log("Tick: "+tick);

            if (tick >= WaitTime)
            {
                Debug.Log("tick >= waittime");
                tickIsDone = true;
                LoadingComplete();
            }

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Starts the async load, then swaps the tip text every RandomTime seconds while mirroring load
    /// progress on the slider.
    /// </summary>
    IEnumerator LoadingFunc(string scene, string id)
    {
        StartCoroutine(LoadScene(scene));

        float tipTime = 0f;
        float tipDuration = 0f;
        
        // With activation held back, the load stops at 0.9 until LoadingComplete allows it.
        while (loadProgress.progress < 0.9f)
        {
            // A fresh call has tipTime and tipDuration both zero, so the first pass skips the wait
            // and picks a tip at once.
            if (tipTime < tipDuration)
            {
                tipTime += Time.deltaTime;

                Debug.Log("i: " + tipTime + " r: " + tipDuration);

                yield return new WaitForEndOfFrame();
            }

            if (tipTime >= tipDuration)
            {
                LoadingText.text = RandomLoadingText(LevelLoadingText);
                tipDuration = RandomTime();
                tipTime = 0f;
            }

            LoadingSlider.value = loadProgress.progress;

            // With activation held back, progress stops near 0.9 and never reaches 1, so the bar
            // is filled to full past 0.89.
            if (loadProgress.progress > 0.89f)
            {
                LoadingSlider.value = 1f;
            }
        }
    }

    IEnumerator LoadScene(string scene)
    {
        loadProgress = Application.LoadLevelAsync(scene);
        // Holds the loaded scene back until LoadingComplete sees both the load and the minimum
        // wait finished.
        loadProgress.allowSceneActivation = false;
        yield return loadProgress;
    }

    void LoadingComplete()
    {
        Debug.Log("Loading Complete!");

        // Either coroutine may call this first; the scene is only activated once both the load
        // (IsLoadingDone) and the minimum wait (tickIsDone) are done.
        if (IsLoadingDone && tickIsDone)
        {
       
                loadProgress.allowSceneActivation = true;

                RemoveLoading();

        }

    }

    /// <summary>
    /// Tip duration in seconds, between 2 and RandomTimeMax.
    /// </summary>
    float RandomTime() { return Random.Range(2f, RandomTimeMax); }

    string RandomLoadingText(string[] list)
    {
        if (list == null || list.Length <= 0)
            { return EmptyLoadingText; }

        // Random.Range with int arguments excludes the upper bound, so the index stays within 0 to
        // Length - 1.
        return list[(int)Mathf.Round(Random.Range(0, list.Length))];
    }

    void OnDestroy()
    {
        Debug.Log("Loading is destroyed!");
    }

    public void RemoveLoading()
    {
        instance = null;

        DestroyObject(gameObject);
    }

    public static Loading_L GetInstance()
    {
        return instance;
    }
}
