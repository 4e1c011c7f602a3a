using UnityEngine;
using UnityEngine.UI;

public class TimerCount : MonoBehaviour
{
    private Text timeText;
    private float time = 5;

    private void OnEnable()
    {
        // The countdown restarts at 5 each time the component is enabled, matching TouZi's
        // countTime.
        time = 5;
        timeText = GetComponentInChildren<Text>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
        // The cast truncates, so the display shows 4 for most of the first second and then goes
        // negative if left running.
        timeText.text = ((int)time).ToString();

    }
}
