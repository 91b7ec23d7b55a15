/*
 * Scripts a three-enemy tutorial on top of GameManager. Start grants 500 mana, zeroes the
 * MaxLight, MaxFreeze, MaxFireball and MaxPoison limits, sets LevelId to -1 and, half a second
 * later, pauses with the first instruction. Update watches each enemy's Health: when one drops
 * below 1 it pauses, shows the next message and readies the next enemy by setting its Health and
 * lifting its Rigidbody2D constraints; the last one marks the tutorial complete. Once the final
 * enemy object is gone while GameManager is in its Game state, the main menu is loaded through the
 * loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core;
using Assets.Scripts.Core.InternalControllers;
using Assets.Scripts.WizzardSwipeEngine;

public class TutorialManager : MonoBehaviour {


    public GameObject FirstSkeleton;
    public GameObject SecondSkeleton;
    public GameObject FinishSkeletons;

    public GameObject MessagePanel;

    public Text TextViewMessage;

    /// <summary>
    /// Local copy of the pause state; only Pause and Continue change it, and Continue acts only
    /// from Pause or Menu.
    /// </summary>
    public State state;

    public enum State
    {
        Menu,
        Game,
        Pause,
        Lose,
        Win
    }

    void Start()
    {
        PrefabController.IncrementCurrentMana(500);
        GameManager.singleton.UpdateMana();
        LevelSettings.MaxLight = 0;
        LevelSettings.MaxFreeze = 0;
        LevelSettings.MaxFireball = 0;
        LevelSettings.MaxPoison = 0;
        LevelSettings.LevelId = -1;

        // The delay is in seconds, and Invoke finds the method by name, so the string must match
        // the method name.
        Invoke("InvokeShowFirstMessage", 0.5f);
    }

    void InvokeShowFirstMessage()
    {
        Pause();
        TextViewMessage.text = "Perform a swipe in the direction of the enemy";
        PanelsManager.Singlethon.Show(MessagePanel);

        SecondSkeleton.GetComponent<Enemy>().Health = 100;
        SecondSkeleton.GetComponent<Enemy>().Health = 150;
    }

	void Update () 
    {
	    
        // Each check runs every frame while its enemy still exists with Health below 1; a
        // destroyed GameObject compares equal to null in Unity, which ends it.
        if(FirstSkeleton != null && FirstSkeleton.GetComponent<Enemy>().Health < 1)
        {
            Pause();
            TextViewMessage.text = "Kill second skeleton!";
            PanelsManager.Singlethon.Show(MessagePanel);

            SecondSkeleton.GetComponent<Enemy>().Health = 10;

            SecondSkeleton.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }

        if (SecondSkeleton != null && SecondSkeleton.GetComponent<Enemy>().Health < 1)
        {
            Pause();
            TextViewMessage.text = "Kill last skeleton!";
            PanelsManager.Singlethon.Show(MessagePanel);

            FinishSkeletons.GetComponent<Enemy>().Health = 15;


            FinishSkeletons.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }

        if (FinishSkeletons != null && FinishSkeletons.GetComponent<Enemy>().Health < 1)
        {
            Pause();
            TextViewMessage.text = "You win!";
            PanelsManager.Singlethon.Show(MessagePanel);

            PrefabController.SetTutorialCompleate(true);
        }

        if (GameManager.singleton.state.Equals(GameManager.State.Game) && FinishSkeletons == null)
        {
            LoadingScreen.NextLoadingScene = "MainMenu";
            Application.LoadLevel("LoadingScene");
        }
	}

    private void CallForAll(string function)
    {
        // FindObjectsOfType returns only active objects, and DontRequireReceiver lets objects
        // without the handler ignore the message.
        GameObject[] gameObjects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
        foreach (GameObject go in gameObjects)
            go.SendMessage(function, SendMessageOptions.DontRequireReceiver);

    }


    //functions
    public void Continue()
    {
        if (state.Equals(State.Pause) || state.Equals(State.Menu))
        {
            GameManager.singleton.Continue();
            state = State.Game;
            CallForAll("OnPlayGame");
        }
    }

    public void Play()
    {
        GameManager.singleton.Play();
        CallForAll("OnPlayGame");
    }

    public void Pause()
    {
        state = State.Pause;
        GameManager.singleton.Pause();
        CallForAll("OnPauseGame");
    }

}
