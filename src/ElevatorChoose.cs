/*
 * Floor buttons each call ChangeScenes. A click moves the border highlight onto the pressed
 * button, opens the panel mapped to that button's name and then calls onOpen. Names without a
 * fixed mapping share one panel whose Floor text shows the name.
 */
using UnityEngine;

public class ElevatorChoose : baseGuizi
{
    public Transform[] btns;

    public Transform border;

    private void Start()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            NewEventInterface.AddOnEvent(btns[i], ChangeScenes);
        }
    }

    private void ChangeScenes(Transform go)
    {
        // The highlight is placed before the switch, so it marks the pressed button whichever
        // panel opens.
        Border(go.position);
        switch (go.name)
        {
            case "23":
                gameSceneManager.instance.showPanel("scene9",true,true);
                onOpen();
                break;
            case "1":
                gameSceneManager.instance.showPanel("scene12",true, true);
                onOpen();
                break;
            case "22":
                gameSceneManager.instance.showPanel("scene11",true, true);
                onOpen();
                break;
            case "6":
                gameSceneManager.instance.showPanel("scene10",true, true);
                onOpen();
                break;
            // Any unlisted name, for example "15", opens scene19 and writes "15" into the Text on
            // its Floor child, so the returned panel must have that child.
            default:
                GameObject go1 = gameSceneManager.instance.showPanel("scene19", true, true);
                go1.transform.Find("Floor").GetComponent<UnityEngine.UI.Text>().text = go.name;
                onOpen();
                break;
        }
    }

    void Border(Vector3 pos)
    {
        border.gameObject.SetActive(true);
        border.position = pos;
    }

    private void Update()
    {
        
    }
}
