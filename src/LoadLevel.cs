using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading step that IntroScreen and MainMenuUI create from Resources/Load/LoadLevel. It
/// gives the menu a second to fade out its music, then loads the scene that PlayerPrefs
/// LEVEL_TO_LOAD names.
/// </summary>
public class LoadLevel : MonoBehaviour
{
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(PlayerPrefs.GetString("LEVEL_TO_LOAD"));
    }
}
