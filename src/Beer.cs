/*
 * While the left mouse button is held, the value rises 0.3 each frame and is copied to the slider
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Beer : MonoBehaviour
{
    public Slider slider;
    public float sliderVal;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            // The check comes before the add, so the value stops just at or past 30.
            if (sliderVal < 30)
            {
                sliderVal += 0.3f;
            }
            
        }

        slider.value = sliderVal;
    }

    public void ResetValues()
    {
        sliderVal = 0;
    }
}
