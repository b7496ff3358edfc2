/*
 * A ScriptableObject asset holding one story node: its text, its image and the states the player
 * can move to next.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "State")]
public class State : ScriptableObject
{
    [TextArea(14, 115)]
    [SerializeField] private string storyText;
    [SerializeField] private State[] nextStates;
    public Sprite currentImage;

    public string GetStateStory()
    {
        return storyText;
    }

    public State[] GetNextStates()
    {
        return nextStates;
    }
}
