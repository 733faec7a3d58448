// Stand-in for the screenshot camera script HiResScreenShots_02: not the script itself. The project
// only holds a field of this type (MyMenuManager.screenShotCamera) and calls no member of it.
using UnityEngine;

public class HiResScreenShots_02 : MonoBehaviour
{
}
