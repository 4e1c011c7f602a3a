/*
 * Clears the saved "jiandao" put state whenever this object is enabled.
 */
using UnityEngine;

public class Close_jiandaoPutRoot : baseGuizi {

    void OnEnable()
    {
        SQLManager.GetInstance().ChangePutItemState("jiandao", LevelInGame, sceneInGame, false);
    }
	
}
