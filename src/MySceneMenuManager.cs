using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MySceneMenuManager : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // Every panel is closed first so that only the main panel is visible.
        MyMenuManager.instance.CloseAll();
        MyMenuManager.instance.OpenPanel(MyMenuManager.instance.panelMain);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
