/*
 * Drives scene flow and the score display: buttons call its public methods to load or overlay
 * scenes by build index, and static flags carry requests across those loads to Update. Each frame
 * Update restores the simulation button unless a run is active, rebuilds the track once when
 * asked, performs a pending restart, and turns the hit offsets from the PlayerMovement on the
 * Motiya object into a score, a stored high score and four text fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
public class SceneManagement : MonoBehaviour
{
    //RestartPlay : whether to play again
    //SimulatedOff : used for turning off simulation
    public static bool RestartPlay,SimulatedOff;
    //Score
    public  TextMeshProUGUI ScoreObj;

    //Simulation GameObject
    public GameObject SimulationButton;

    //Whether new keyframes are created or not
    public static bool CallUpdateTrack;
    public GameObject GlobalLight;
    // Start is called before the first frame update
    private GameObject motiya;
    public static List<int> Score;
    public static int HighScore;
    void Start()
    {
        motiya = GameObject.FindGameObjectWithTag("Motiya");

    }
        
    
    public void Reset()
    {
        SceneManager.LoadScene(1);
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void ONSimulation()
    {
        SimulationButton.SetActive(false);
        // Update re-shows the button while this is false, so the button stays hidden until
        // ClickTryAgain clears it.
        SimulatedOff = true;
    }
    public void CallTryAgainScene()
    {
        //Turn off brightness
        //Deactivating scene
        
        GlobalLight.GetComponent<UnityEngine.Rendering.Universal.Light2D>().intensity = 0.09f; 
        GameObject.Find("Canvas").SetActive(false);
        // Build index 2 is laid over the dimmed play scene, and ClickTryAgain unloads it.
        SceneManager.LoadScene(2,LoadSceneMode.Additive);
    }
    public void ClickTryAgain()
    {
        //Global Stuff variable set
        SimulatedOff = false;
        // The next Update clears this and calls LineRender.UpdateTrack once.
        CallUpdateTrack = true;
        SceneManager.UnloadSceneAsync(2);
    }
    public void CallScoreBoard()
    {
        //Turning off brightness
        //Deactivating scene
        GlobalLight.GetComponent<UnityEngine.Rendering.Universal.Light2D>().intensity = 0.09f;
        GameObject.Find("Canvas").SetActive(false);
        GameObject.FindGameObjectWithTag("EventSystem").SetActive(false);
        SceneManager.LoadScene(3, LoadSceneMode.Additive);
    }
    public void ClickPlayONScoreBoard()
    {
        // This only sets a flag; Update then unloads scene 3 and reloads scene 1.
        RestartPlay = true;
    }
    public void CallMENU()
    {
        SceneManager.LoadScene(0);
    }
    public void ClickPlayONMenuBoard()
    {
        SceneManager.LoadScene(1);

    }
    public void CallPlayfromMenu()
    {
        ClickPlayONMenuBoard();
    }
    public int Sum(int[] arry)
    {
        int k = 0;
        for (int i = 0; i < arry.Length; i++)
        {
            k += arry[i];
        }
        return k;
    }
    public void Update()
    {   
        try
        {
            if (SimulatedOff == false)
            {
                SimulationButton.SetActive(true);
            }

        }
        catch
        {
        }
        if (CallUpdateTrack)
        {
            CallUpdateTrack = false;
            transform.GetComponent<LineRender>().UpdateTrack();
        }

        try
        {
            if (RestartPlay)
            {
                SceneManager.UnloadSceneAsync(3);
                RestartPlay = false;
                SceneManager.LoadScene(1);
            }
        }
        catch
        {
        }
       
        
        try
        {
            // Shares PlayerMovement's list, so it shows what the last collision wrote; if no
            // Motiya object exists, the old Score is kept.
            Score = GameObject.FindGameObjectWithTag("Motiya").GetComponent<PlayerMovement>().l;

        }
        catch 
        { 
        }
        try
        {
            // For Score [40, 60] this gives |20 * 2400| = 48000. A null Score or one with fewer
            // than two entries throws here, and the catch leaves the texts as they were.
            int Sc = Mathf.Abs(20*(Score[0] * Score[1]));
            if(Sc > PlayerPrefs.GetInt("HighScore", 0))
            {
                PlayerPrefs.SetInt("HighScore" , Sc);

            }
            ScoreObj.text = Sc.ToString();
            ScoreObj.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = Mathf.Abs(Score[0]).ToString() ;
            ScoreObj.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = Mathf.Abs(Score[1]).ToString();
            ScoreObj.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetInt("HighScore" , 0).ToString() ;

        }
        catch
        {
            
        }
    }
}
