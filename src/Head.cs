/*
 * While the left mouse button is held, the value rises 0.3 each frame with no upper limit, and
 * ResetValues returns it to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Head : MonoBehaviour
{
    public Slider slider;
    public float sliderVal;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            sliderVal += 0.3f;
        }

        slider.value = sliderVal;
    }

    public void ResetValues()
    {
        sliderVal = 0;
    }
}
