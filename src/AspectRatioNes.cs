using UnityEngine;

public class AspectRatioNes : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
        // Forces a 256x240 window filling the screen, once at start.
        Screen.SetResolution(256,240, FullScreenMode.FullScreenWindow);
    }
}
