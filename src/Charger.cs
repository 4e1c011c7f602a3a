/*
 * Runs a code-entry keypad tied to an item placed in a slot. Letter and number buttons append
 * their own names to the input text, one button drops the last character, another flips which
 * keypad children are shown, and confirm checks the text against two fixed codes. The slot shown
 * comes from SQLManager's saved put state. A correct code for the matching item reveals reward
 * objects, saves their open state, hides this panel and clears every slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Charger : baseGuizi
{
    public Transform[] put;
    public Transform dianchiPick;
    public Transform banshouPick;
    public Transform banshouPut;
    public Text inputTxT;
    public Transform confirmBtn;
    public Transform switchBtn;
    public Transform bpBtn;
    public Transform[] letterBtn;
    public Transform[] numBtn;
    public Transform container;
    private string answer1 = "MID175";
    private string answer2 = "571DIM";

    void OnEnable()
    {
        for (int i = 0; i < put.Length; i++)
        {
            // Each slot object is shown only when its saved put state for this level and scene is
            // true, so the panel reflects items placed earlier.
            if (SQLManager.GetInstance().GetPutItemState(put[i].name, LevelInGame, sceneInGame))
            {
                put[i].gameObject.SetActive(true);
            }
            else
            {
                put[i].gameObject.SetActive(false);
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        inputTxT.text = string.Empty;
        for (int i = 0; i < letterBtn.Length; i++)
        {
            NewEventInterface.AddOnEvent(letterBtn[i], InputBtn);
        }
        for (int i = 0; i < numBtn.Length; i++)
        {
            NewEventInterface.AddOnEvent(numBtn[i], InputBtn);
        }
        NewEventInterface.AddOnEvent(switchBtn,SwitchInput);
        NewEventInterface.AddOnEvent(bpBtn, BPInput);
        NewEventInterface.AddOnEvent(confirmBtn, ConfirmPW);

    }

    void ConfirmPW(Transform go)
    {
        // Only the first active slot in array order counts. With none active, temp is null and the
        // method only clears the input.
        string temp = GetPutName();
        Debug.Log("temp: " + temp);
        if (temp != null)
        {
            if (temp.Equals("kongdianchi") && inputTxT.text.Equals(answer1))
            {
                dianchiPick.gameObject.SetActive(true);
                string key = dianchiPick.GetComponent<baseGuizi>().saveOpenInfoKey;
                SQLManager.GetInstance().ChangeOPState(key, LevelInGame, sceneInGame, true);
                // Deactivating this object does not stop the method, so the lines after it still
                // run.
                gameObject.SetActive(false);
                banshouPut.gameObject.SetActive(true);
                string key2 = banshouPut.GetComponent<baseGuizi>().saveOpenInfoKey;
                SQLManager.GetInstance().ChangeOPState(key2, LevelInGame, sceneInGame, true);
                ClosePut();
            }
            else if (temp.Equals("banshou") && inputTxT.text.Equals(answer2))
            {
                banshouPick.gameObject.SetActive(true);
                string key = banshouPick.GetComponent<baseGuizi>().saveOpenInfoKey;
                SQLManager.GetInstance().ChangeOPState(key, LevelInGame, sceneInGame, true);
                gameObject.SetActive(false);
                ClosePut();

            }
        }
        // The text is cleared after every confirm, right or wrong, so a wrong code must be retyped
        // from the start.
        inputTxT.text = string.Empty;



    }
    void ClosePut()
    {
        for (int i = 0; i < put.Length; i++)
        {
            put[i].gameObject.SetActive(false);
            // Writing false keeps the slots hidden the next time OnEnable restores them.
            SQLManager.GetInstance().ChangePutItemState(put[i].name, LevelInGame, sceneInGame, false);
        }
    }

    string GetPutName()
    {
        for (int i = 0; i < put.Length; i++)
        {
            if (put[i].gameObject.activeSelf)
            {
                return put[i].name;
            }
        }
        return null;
    }

    void BPInput(Transform go)
    {
        if (!string.IsNullOrEmpty(inputTxT.text))
        {
            string temp = string.Empty;
            // Copies all but the last character, so "A7" becomes "A"; an empty text is left as is.
            for (int i = 0; i < inputTxT.text.Length - 1; i++)
            {
                temp += inputTxT.text[i];
            }
            inputTxT.text = temp;

        }
    }
    void SwitchInput(Transform go)
    {
        // Every child flips its active state, so children that start in opposite states trade
        // places on each click.
        for (int i = 0; i < container.childCount; i++)
        {
            if (container.GetChild(i).gameObject.activeSelf)
            {
                container.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                container.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    void InputBtn(Transform go)
    {
        // The button's GameObject name is the character typed; buttons named A and then 7 give
        // "A7".
        inputTxT.text += go.name;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
