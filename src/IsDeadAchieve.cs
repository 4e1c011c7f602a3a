/*
 * On enable, if GameManager.isDead is 0, stores 1 under the shibai preference key and shows op;
 * any other value does nothing.
 */
using UnityEngine;

public class IsDeadAchieve : MonoBehaviour {

    public GameObject op;

    private void OnEnable()
    {
        IsDead();
    }

    void IsDead()
    {
        Debug.Log(GameManager.isDead);
        if (GameManager.isDead == 0)
        {
            PlayerPrefs.SetInt("shibai", 1);
            op.SetActive(true);
        }
    }
}
