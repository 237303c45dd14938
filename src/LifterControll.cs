/*
 * Raises or lowers this object along local y while LifterSlider sits above or below 0.5, at one
 * unit per second of smoothed frame time. Movement stays between about 0.32 and 5.4. Start and
 * Reset centre the slider so the lifter stays still.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifterControll : MonoBehaviour
{
	public Slider LifterSlider;

    void Start()
    {
        Reset();
    }

    void Update()
    {
		if (LifterSlider.value > 0.5f)
		{
			if (transform.localPosition.y <= 5.4f)
			{           
                transform.localPosition = new Vector3(transform.localPosition.x,
                transform.localPosition.y + Time.smoothDeltaTime,
                transform.localPosition.z);
			}
		}

		if (LifterSlider.value < 0.5f)
		{
			if (transform.localPosition.y >= .32f)
			{				
               transform.localPosition = new Vector3(transform.localPosition.x,
               transform.localPosition.y - Time.smoothDeltaTime,
               transform.localPosition.z);
			}                           
		}
	}

    public void Reset()
    {
        LifterSlider.value = 0.5f;
    }
}
