/*
 * Scrolls a row of character entries sideways like a carousel, keeping a 1-based selection index
 * that wraps around at both ends.
 */
using UnityEngine;

public class CharacterEncyklopedy : MonoBehaviour {

    public GameObject groupOfCharacters;
    public int selectedCharacterByDefault;
    public int maxNumberOfCharacters;
    /// <summary>
    /// Stepped within 1 to maxNumberOfCharacters, and each step moves the group 10 units on x, so
    /// the position follows this index.
    /// </summary>
    private int currentSelectedCharacter;

	// Use this for initialization
	void Start () 
    {
        currentSelectedCharacter = selectedCharacterByDefault;
	}
	
    public void ShowNextCharacter()
    {
        // Moving forward shifts the group left by 10. Past the last entry, the index wraps to 1
        // and the group jumps right by a fixed 140, a value that does not depend on
        // maxNumberOfCharacters.
        if (currentSelectedCharacter + 1 <= maxNumberOfCharacters)
        {
            currentSelectedCharacter++;
            groupOfCharacters.transform.position -= new Vector3(10, 0, 0);
        }
        else
        {
            currentSelectedCharacter = 1;
            groupOfCharacters.transform.position += new Vector3(140, 0, 0);
        }
    }

    public void ShowPreviousCharacter()
    {
        if (currentSelectedCharacter - 1 >= 1)
        {
            currentSelectedCharacter--;
            groupOfCharacters.transform.position += new Vector3(10, 0, 0);
        }
        else
        {
            currentSelectedCharacter = maxNumberOfCharacters;
            groupOfCharacters.transform.position -= new Vector3(140, 0, 0);
        }
    }
}
