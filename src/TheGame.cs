/*
 * Drives the story: it holds the current State, shows its text and image, and moves to a next
 * state when the player presses 1, 2 or 3. Moves wait for GAMESTART and for Stats to restore
 * canwego. Each move sets control so that Stats can fire the new state's event.
 */
using UnityEngine;
using UnityEngine.UI;

public class TheGame : MonoBehaviour
{
    [SerializeField] private Text text;
    [SerializeField] private State startingState;
    [SerializeField] private Image image;
    [SerializeField] private Button playbutton;
    private Stats stats;
    private bool isplay;
    public bool canwego;
    public bool control;
    private State state;
    public State getState
    {
        get
        {
            return state;
        }
    }

    public Text getText
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
        }
    }
    void Start()
    {
        canwego = true;
        isplay = false;
        control = false;
        state = startingState;
        text.text = state.GetStateStory();
        stats = gameObject.GetComponent<Stats>();

    }
    void Update()
    {
        ManageState();
        
    }
    /// <summary>
    /// The pressed key picks the index into the next-state array, so key 3 needs at least three
    /// next states. The sprite is set before the move, so a new state's image appears one frame
    /// after its text.
    /// </summary>
    private void ManageState()
    {
        if (isplay && canwego)
        {
            image.sprite = state.currentImage;
            State[] nextStates = state.GetNextStates();
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                state = nextStates[0];
                control = true;
            }
            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                state = nextStates[1];
                control = true;
            }
            else if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                state = nextStates[2];
                control = true;
            }
            text.text = state.GetStateStory();

        }
    }
    /// <summary>
    /// Jumps from the starting state to its first next state without setting control, so no Stats
    /// event fires for it. It relies on stats being set in Start.
    /// </summary>
    public void GAMESTART()
    {
        State[] nextStates = state.GetNextStates();
        Destroy(playbutton.gameObject);
        state = nextStates[0];
        stats.soldierText.enabled = true;
        image.enabled = true;
        isplay = true;
    }

}
